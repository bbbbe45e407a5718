/*
 * Draws a ticker of message images that scroll right to left. A background thread renders each
 * frame into an off-screen bitmap, and the UI thread copies that bitmap to the screen. Start lays
 * the messages out end to end and launches Run. Stop clears _isRunning and waits for the thread to
 * end, so most changes go through Stop then Start to recompute the layout. _bufferLock guards the
 * bitmap and list shared by both threads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common;
using Constants = PELNERIX.Common.Constants;
using PELNERIX.Ticker.DataObjects;

namespace PELNERIX.Ticker.Views
{
    [SmartPart]
    public partial class TextScroller : UserControl
    {
        public TextScroller()
        {
            InitializeComponent();
            _messages = new List<MessageItem>();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private List<MessageItem> _messages;
        /// <summary>
        /// Off-screen frame the worker draws into; read through BackBuffer, which creates it lazily
        /// at the current client size.
        /// </summary>
        private Bitmap _backBuffer;
        /// <summary>
        /// Serialises drawing into, and copying from, the buffer, and additions to _messages,
        /// across the worker and UI threads.
        /// </summary>
        private object _bufferLock = new object();
        private bool _isRunning = false;
        /// <summary>
        /// Stays true until the first Start, so event handlers are attached once however often
        /// Restart runs.
        /// </summary>
        private bool _firstRun = true;
        private bool _mouseOver = false;
        private Point _mousePos;
        /// <summary>
        /// Right end of the laid-out strip, never less than the client width; Run wraps messages
        /// back relative to it.
        /// </summary>
        private int _loopWidth;
        private int _maxMessageLength;
        private Thread _workerThread;
        private Constants.Enums.ScrollSpeeds _scrollSpeed = Constants.Enums.ScrollSpeeds.Normal;

        delegate void DrawControlDelegate();

        #region Form Events

        /// <summary>
        /// Only the first message in list order that contains the last pointer position is
        /// published; a click in a gap raises nothing.
        /// </summary>
        private void TextScroller_Click(object sender, EventArgs e)
        {
            foreach (MessageItem msg in _messages)
            {
                if (HitTest(_mousePos, msg))
                {
                    if (MessageClicked != null)
                    {
                        MessageClicked(this, new DataEventArgs<MessageItem>(msg));
                    }
                    break;
                }
            }
        }

        private void TextScroller_MouseMove(object sender, MouseEventArgs e)
        {
            _mousePos = new Point(e.X, e.Y);
        }

        private void TextScroller_MouseLeave(object sender, EventArgs e)
        {
            _mouseOver = false;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Being inside the control pauses movement in Run and turns on per-message highlight
        /// testing; leaving resumes scrolling.
        /// </summary>
        private void TextScroller_MouseEnter(object sender, EventArgs e)
        {
            _mouseOver = true;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Stopping here ends the worker before the handle it invokes on is gone.
        /// </summary>
        private void TextScroller_HandleDestroyed(object sender, EventArgs e)
        {
            Stop();
        }

        private void TextScroller_Resize(object sender, EventArgs e)
        {
            // The running loop holds a Graphics on the old bitmap. Dropping the buffer and
            // restarting makes the next Run allocate one at the new client size; the old one is
            // disposed once the loop has stopped.
            Bitmap oldBuffer = _backBuffer;
            _backBuffer = null;
            Restart();
            if (oldBuffer != null) { oldBuffer.Dispose(); }
        }

        #endregion

        #region Property Overrides

        private Bitmap BackBuffer
        {
            // The null-coalescing assignment creates the bitmap once; setting _backBuffer to null
            // forces a new one at the next read.
            get { return _backBuffer = _backBuffer ?? new Bitmap(ClientRectangle.Width, ClientRectangle.Height); }  
        }

        #endregion

        #region  Events & Properties

        [EventPublication("topic://PELNERIX/TickerMessageClicked")]
        public event EventHandler<DataEventArgs<MessageItem>> MessageClicked;

        /// <summary>
        /// Run reads this on every frame as the sleep in milliseconds between one-pixel steps, so a
        /// change applies without a restart.
        /// </summary>
        public Constants.Enums.ScrollSpeeds ScrollSpeed
        {
            get { return _scrollSpeed; }
            set { _scrollSpeed = value; }
        }

        #endregion

        #region  Public Methods

        /// <summary>
        /// A message already in the list, judged by Contains, is not added again and its existing
        /// index is returned. A running ticker restarts so the new message gets an offset.
        /// </summary>
        public int AddMessage(MessageItem message)
        {
            if (_messages == null) { _messages = new List<MessageItem>(); }
            if (!_messages.Contains(message))
            {
                // The lock keeps the worker from enumerating the list while it changes.
                lock (_bufferLock) { _messages.Add(message); }

                if (_isRunning)
                {
                    Restart();
                }
            }
            return _messages.IndexOf(message);
        }

        /// <summary>
        /// The worker is stopped around the removal so it is not enumerating the list, and is
        /// restarted only if it was running.
        /// </summary>
        public void RemoveMessage(MessageItem message)
        {
            if (_messages != null)
            {
                if (_messages.Contains(message))
                {
                    bool isRunning = _isRunning;

                    if (isRunning)
                    {
                        Stop();
                    }
                    _messages.Remove(message);

                    if (isRunning)
                    {
                        Start();
                    }
                }
            }
        }

        public void ClearAllMessages()
        {
            Stop();
            _messages = new List<MessageItem>();
            Start();
        }

        /// <summary>
        /// Nothing responds to mouse or resize until Start has run once. A call while the worker is
        /// alive returns early, so offsets are not recomputed.
        /// </summary>
        public void Start()
        {
            if (_firstRun)
            {
                _firstRun = false;
                HandleDestroyed += new EventHandler(TextScroller_HandleDestroyed);
                Resize += new EventHandler(TextScroller_Resize);
                MouseEnter += new EventHandler(TextScroller_MouseEnter);
                MouseLeave += new EventHandler(TextScroller_MouseLeave);
                MouseMove += new MouseEventHandler(TextScroller_MouseMove);
                Click += new EventHandler(TextScroller_Click);
            }

            if (_workerThread != null && _workerThread.IsAlive) { return; }       

            SetMessageOffsets();
            _isRunning = true;

            _workerThread = new Thread(Run);
            _workerThread.IsBackground = true;
            _workerThread.Start();           
        }
     
        /// <summary>
        /// Blocks the caller, polling every 10 ms, until Run sees the cleared flag; Run checks it
        /// after each message, so the wait is about one pass plus one sleep.
        /// </summary>
        public void Stop()
        {
            _isRunning = false;
            if (_workerThread == null) { return; }
            while (_workerThread.IsAlive)
            {
                Thread.Sleep(10);
            }
        }

        public void Restart()
        {
            Stop();
            Start();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Lays messages out in list order from the smallest positive current offset, or from the
        /// right edge if none is positive, with 40-pixel gaps. Example: width 300, all offsets 0,
        /// and widths 100 and 80 give offsets 300 and 440, _maxMessageLength 180 and _loopWidth
        /// 560. Exceptions are swallowed.
        /// </summary>
        private void SetMessageOffsets()
        {
            try
            {
                if (_messages == null || _messages.Count == 0) { return; }
                int xPos = ClientRectangle.Width, messageLength = 0;
                _maxMessageLength = 0;
                foreach (MessageItem msg in _messages)
                {
                    xPos = msg.Offset < xPos && msg.Offset > 0 ? msg.Offset : xPos;
                }

                foreach (MessageItem msg in _messages)
                {
                    msg.Offset = xPos;
                    messageLength = msg.GetDisplayImage(false).Width;
                    xPos += messageLength + 40;
                    _maxMessageLength += messageLength;
                }

                _loopWidth = xPos > ClientRectangle.Width ? xPos : ClientRectangle.Width;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Strict comparisons exclude the edges. Example: Location (0,0), Offset 50, ImageWidth 100
        /// and ImageHeight 21 match X 51 to 149 and Y 1 to 20.
        /// </summary>
        private bool HitTest(Point p, MessageItem msg)
        {
            Rectangle rect = new Rectangle(msg.Offset + Location.X, Location.Y, msg.ImageWidth, msg.ImageHeight);
            return p.X > rect.X && p.X < rect.Width + rect.X &&
                   p.Y > rect.Y && p.Y < rect.Y + rect.Height;
        }

        /// <summary>
        /// Each pass clears the buffer, moves each message one pixel left unless hovered, wraps
        /// those fully off the left, draws those left of the right edge, then queues DrawControl
        /// and sleeps. Any exception stops the loop.
        /// </summary>
        private void Run()
        {
            DrawControlDelegate drawDelegate = null;
            Graphics graphics = null;
            try
            {
                drawDelegate = new DrawControlDelegate(DrawControl);
                lock (_bufferLock) { graphics = Graphics.FromImage(BackBuffer); }
                bool highLight = false;
                int imageWidth = 0;
                while (_isRunning)
                {
                    // The UI thread copies the buffer under the same lock, so it never sees a
                    // half drawn pass.
                    lock (_bufferLock)
                    {
                        graphics.Clear(BackColor);
                        foreach (MessageItem msg in _messages)
                        {
                            highLight = false;
                            imageWidth = highLight ? msg.HighlightImageWidth : msg.ImageWidth;

                            if (!_mouseOver)
                            {
                                msg.Offset = msg.Offset - 1;
                            }

                            // A message wraps once its right edge passes zero. Example: _loopWidth
                            // 560, width 100, offset -101 becomes 460. When _loopWidth equals the
                            // client width, the message goes to client width plus
                            // _maxMessageLength minus its width.
                            if (msg.Offset < imageWidth * -1)
                            {
                                if (_loopWidth == ClientRectangle.Width)
                                {
                                    msg.Offset = (_loopWidth + _maxMessageLength) - imageWidth;
                                }
                                else
                                {
                                    msg.Offset = _loopWidth - imageWidth;
                                }
                            }

                            if (msg.Offset < ClientRectangle.Width)
                            {
                                if (_mouseOver) 
                                {
                                    highLight = HitTest(_mousePos, msg);
                                }
                                graphics.DrawImage(msg.GetDisplayImage(highLight), new Point(msg.Offset, 0));
                            }

                            if (!_isRunning) { break; }
                        }
                    }

                    if (!_isRunning) { break; }
                    BeginInvoke(drawDelegate);
                    Thread.Sleep((int)ScrollSpeed);              
                }
            }
            catch (Exception) { _isRunning = false; }
            finally 
            {
                if (graphics != null)
                {
                    graphics.Dispose(); 
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread via the worker's BeginInvoke; calls still queued after Stop return
        /// without drawing. The copy holds _bufferLock so it never overlaps a pass of Run.
        /// </summary>
        private void DrawControl()
        {
            Graphics gfx = null;
            try
            {
                if (!_isRunning) { return; }
                gfx = CreateGraphics();
                gfx.SmoothingMode = SmoothingMode.HighSpeed;
                lock (_bufferLock) { gfx.DrawImageUnscaled(BackBuffer, new Point(0, 0)); }
                gfx.Dispose();
            }
            catch (Exception) { }
            finally
            {
                if (gfx != null)
                {
                    gfx.Dispose();
                }
            }
        }

        #endregion
    }
}
