/*
 * Shows the ticker as a borderless, always-on-top strip whose lime background is keyed
 * transparent, holding the scroller and a small picture-box grip. HitTest splits the grip into
 * close, drag and stretch zones. MouseDown picks a zone, MouseMove moves or widens the form, and
 * MouseUp writes the bounds to Settings. OnLoad restores those bounds and the stored speed, then
 * starts the scroller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using PELNERIX.Common;
using Constants = PELNERIX.Common.Constants;
using PELNERIX.Ticker.Views;

namespace PELNERIX.Ticker
{
    [SmartPart]
    public partial class frmTicker : Form
    {
        public frmTicker()
        {
            InitializeComponent();
        }

        #region Private Members

        /// <summary>
        /// Zones of the grip; _action holds the one picked at MouseDown until MouseUp.
        /// </summary>
        private enum ControlOption { None, Drag, Stretch, Close }

        /// <summary>
        /// Pointer position inside the grip at MouseDown; drag and stretch deltas are measured from
        /// it.
        /// </summary>
        private Point _offSet;
        private ControlOption _action = ControlOption.None;

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // A negative saved Left means no place was kept, so the form is centred at three
            // quarters of the working-area width near the screen bottom. Example: working area 0
            // to 1600 gives Left 200 and Width 1200; with screen height 1080 and form height 50,
            // Top is 1006.
            if (Settings.Default.Ticker_Left < 0)
            {
                Left = (int)(Screen.PrimaryScreen.WorkingArea.Left + (Screen.PrimaryScreen.WorkingArea.Width * .125));
                Top = Screen.PrimaryScreen.Bounds.Height - (Height + 25) + 1;
                Width = (int)(Screen.PrimaryScreen.WorkingArea.Width * .75);
            }
            else
            {
                Left = Settings.Default.Ticker_Left;
                Top = Settings.Default.Ticker_Top;
                Width = Settings.Default.Ticker_Width;
            }

            // The speed is stored as the enum member name; Enum.Parse throws if it names no
            // member.
            textScroller1.ScrollSpeed = (Constants.Enums.ScrollSpeeds)Enum.Parse(typeof(Constants.Enums.ScrollSpeeds), Settings.Default.Ticker_Speed);

            base.OnLoad(e);
            // The scroller's first Start also attaches its mouse and resize handlers.
            textScroller1.Start();
        }

        #region Events

        [EventPublication("topic://PELNERIX/TickerSettingsChanged")]
        public event EventHandler TickerSettingsChanged;

        #endregion

        #region Control Mouse Events

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            _offSet = new Point(e.X, e.Y);
            _action = HitTest(new Point(e.X, e.Y));
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            _action = ControlOption.None;
            KeepPlace();
        }

        /// <summary>
        /// Writes the current bounds into the settings that OnLoad reads.
        /// </summary>
        private void KeepPlace()
        {
            Settings.Default.Ticker_Left = Left;
            Settings.Default.Ticker_Top = Top;
            Settings.Default.Ticker_Width = Width;
        }

        /// <summary>
        /// Hides rather than closes, so the form and its scroller stay alive.
        /// </summary>
        private void Form1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Hide();
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            switch (HitTest(new Point(e.X, e.Y)))
            {
                case ControlOption.Close:
                    pictureBox1.Cursor = Cursors.Hand;
                    break;
                case ControlOption.Drag:
                    pictureBox1.Cursor = Cursors.SizeAll;
                    break;
                case ControlOption.None:
                    pictureBox1.Cursor = Cursors.Default;
                    break;
                case ControlOption.Stretch:
                    pictureBox1.Cursor = Cursors.SizeWE;
                    break;
            }

            // The grip moves with the form, so applying the delta on each move keeps the grab
            // point under the pointer. Because the grip is anchored right, stretching carries it
            // along in the same way.
            if (_action == ControlOption.Drag)
            {
                Left = Left + (e.X - _offSet.X);
                Top = Top + (e.Y - _offSet.Y);
            }

            if (_action == ControlOption.Stretch)
            {
                Width = Width + (e.X - _offSet.X);
            }

        }

        /// <summary>
        /// Coordinates are relative to the 31 by 21 grip, with strict bounds. Close is X 4 to 15
        /// and Y 4 to 15; drag is X 20 to 26 and Y 3 to 16; stretch is X 28 to 31 and Y 1 to 20. X
        /// 27 falls through to None.
        /// </summary>
        private ControlOption HitTest(Point mousePos)
        {
            if (mousePos.X > 3 && mousePos.X < 16 && mousePos.Y > 3 && mousePos.Y < 16)
            {
                return ControlOption.Close;
            }
            if (mousePos.X > 19 && mousePos.X < 27 && mousePos.Y > 2 && mousePos.Y < 17)
            {
                return ControlOption.Drag;
            }
            if (mousePos.X > 27 && mousePos.X < 32 && mousePos.Y > 0 && mousePos.Y < 21)
            {
                return ControlOption.Stretch;
            }
            return ControlOption.None;
        }

        /// <summary>
        /// Click is raised before MouseUp resets _action, so the zone picked at MouseDown decides
        /// whether the form hides.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (_action == ControlOption.Close)
            {
                Hide();
            }
        }

        #endregion

        #region Context Menu Events

        private void dockTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Left = Screen.PrimaryScreen.WorkingArea.Left;
            Top = Screen.PrimaryScreen.WorkingArea.Top;
            Width = Screen.PrimaryScreen.WorkingArea.Width;
            KeepPlace();
        }

        private void dockBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Left = Screen.PrimaryScreen.WorkingArea.Left;
            // Measured from the full screen bounds rather than the working area, so the strip can
            // sit over a taskbar.
            Top = Screen.PrimaryScreen.Bounds.Height - (Height + 1);
            Width = Screen.PrimaryScreen.WorkingArea.Width;
            KeepPlace();
        }

        private void clearAllMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textScroller1.ClearAllMessages();
        }

        /// <summary>
        /// Each speed item applies at once, stores its member name for OnLoad, and raises
        /// TickerSettingsChanged through the broker topic when it has subscribers.
        /// </summary>
        private void fastToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textScroller1.ScrollSpeed = Constants.Enums.ScrollSpeeds.Fast;
            Settings.Default.Ticker_Speed = textScroller1.ScrollSpeed.ToString();

            if(TickerSettingsChanged != null)
            {
                TickerSettingsChanged(this, new EventArgs());
            }
        }

        private void normalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textScroller1.ScrollSpeed = Constants.Enums.ScrollSpeeds.Normal;
            Settings.Default.Ticker_Speed = textScroller1.ScrollSpeed.ToString();

            if (TickerSettingsChanged != null)
            {
                TickerSettingsChanged(this, new EventArgs());
            }
        }

        private void slowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textScroller1.ScrollSpeed = Constants.Enums.ScrollSpeeds.Slow;
            Settings.Default.Ticker_Speed = textScroller1.ScrollSpeed.ToString();

            if (TickerSettingsChanged != null)
            {
                TickerSettingsChanged(this, new EventArgs());
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Hide();
        }

        #endregion
    }
}
