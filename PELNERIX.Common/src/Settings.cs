using System.Configuration;

namespace PELNERIX.Common
{
    public sealed partial class Settings
    {
        /// <summary>
        /// Mono saves a setting never assigned as an empty value (the default and later in-place
        /// changes are lost), so every setting is assigned its own value before a save.
        /// </summary>
        public Settings()
        {
            SettingsSaving += (sender, e) => { foreach (SettingsProperty p in Properties) this[p.Name] = this[p.Name]; };
        }
    }
}
