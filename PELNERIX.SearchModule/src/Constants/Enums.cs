/*
 * Defines the AND, OR and NOT search operators, numbered from one.
 */
namespace PELNERIX.SearchModule.Constants
{
    internal class Enums
    {
        public enum SearchOperator
        {
            AND = 1,
            OR,
            NOT
        }
    }
}
