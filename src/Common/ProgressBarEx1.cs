/*
 * Draws a progress bar on a panel. The left part of the client area, in proportion to Value
 * between Minimum and Maximum, gets a vertical gradient fill, and ShowElement picks one overlay to
 * paint over it. The Timing overlay shows the start time, a projected finish time and the time
 * remaining. The other overlays show a percentage, the raw value or the Text string. Setting Value
 * records the start time when it equals Minimum, then invalidates only the strip of fill that
 * moved and the area of the overlay text, and OnPaint redraws those parts. Both paths use the same
 * placement and format rules, and DrawText adds the optional raised or sunken text effect.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Common
{
    /// <summary>
    /// Расширение для ProgressBar
    /// </summary>
    public class ProgressBarEx1 : Panel
    {

        /// <summary>
        /// Стиль трехмерного текста
        /// </summary>
        public enum Font3DStyle
        {
            None,
            Up,
            Down
        }
        /// <summary>
        /// Что отображать
        /// </summary>
        public enum ShowPart
        {
            None,
            Timing,
            Percent,
            Value,
            Text
        }
        #region Свойства
        /// <summary>
        /// The moment the timing overlay counts from. Start sets it, and the Value setter calls
        /// Start whenever the new value equals minimum.
        /// </summary>
        DateTime dtStart;
        /// <summary>
        /// Painting, the percent text and the finish projection all divide by maximum - minimum, so
        /// the two ends of the range must differ.
        /// </summary>
        long maximum = 100;
        long minimum = 0;
        long val = 0;
        bool started = false;
        bool showDate = false;
        Font3DStyle text3DStyle = Font3DStyle.None;
        Color backColorTop = Color.LightGray;
        Color backColorBottom = Color.DarkGray;
        Color foreColorShadow = Color.Black;
        ContentAlignment textAlignment = ContentAlignment.MiddleCenter;
        string text = "";
        /// <summary>
        /// The default is the timing overlay, so a bar created without setting ShowElement shows
        /// start, finish and remaining time.
        /// </summary>
        ProgressBarEx1.ShowPart showPart = ProgressBarEx1.ShowPart.Timing;

        /// <summary>
        /// Верхний цвет градиента заполненной части
        /// </summary>
        public Color BackColorTop
        {
            get
            {
                return backColorTop;
            }
            set
            {
                // Like the other colour, style and alignment setters, this one does not
                // invalidate, so the change appears only at the next repaint.
                backColorTop = value;
            }
        }
        /// <summary>
        /// Нижний цвет градиента заполненной части
        /// </summary>
        public Color BackColorBottom
        {
            get
            {
                return backColorBottom;
            }
            set
            {
                backColorBottom = value;
            }
        }
        /// <summary>
        /// Цвет теней
        /// </summary>
        public Color ForeColorShadow
        {
            get
            {
                return foreColorShadow;
            }
            set
            {
                foreColorShadow = value;
            }
        }
        /// <summary>
        /// 3d-стиль шрифта
        /// </summary>
        public ProgressBarEx1.Font3DStyle Text3dStyle
        {
            get
            {
                return text3DStyle;
            }
            set
            {
                text3DStyle = value;
            }
        }
        /// <summary>
        /// Положение текста
        /// </summary>
        public ContentAlignment TextAlignment
        {
            get
            {
                return textAlignment;
            }
            set
            {
                textAlignment = value;
            }
        }
        /// <summary>
        /// Текст, если его нужно отобразить
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                // Repaints the whole control only when the string actually changes. The Value
                // setter leaves the Text overlay to this path.
                if (text != value)
                {
                    text = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Что отображать?
        /// </summary>
        public ShowPart ShowElement
        {
            get
            {
                return showPart;
            }
            set
            {
                // No invalidation here, so the new overlay appears on the next repaint.
                showPart = value;
            }
        }
        /// <summary>
        /// Максимальное значение
        /// </summary>
        public long Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                // No range check is done. The whole bar is repainted because every fill width and
                // text depends on the range.
                maximum = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Минимальное значение
        /// </summary>
        public long Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                minimum = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Текущее значение
        /// </summary>
        public long Value
        {
            get
            {
                return val;
            }
            set
            {
                long _v;
                float a, b, c;
                Rectangle rct;
                string s;
                SizeF sz;
                Size ret;

                System.TimeSpan ts;
                DateTime _dt, dtN;
                long ticks;

                // Keeps the old value so the fill strip between the old and new positions can be
                // invalidated.
                _v = val;
                val = value;

                // Setting Value to Minimum restarts the clock, even when the value was already
                // there.
                if (val == minimum)
                {
                    Start();
                }

                // Without a window handle there is nothing to invalidate or measure, so only the
                // stored value and the start time change.
                if (!IsHandleCreated)
                    return;
                // Определяем область, требующую перерисовки
                a = ClientSize.Width - (ClientSize.Width * (maximum - _v) / (maximum - minimum));
                b = ClientSize.Width - (ClientSize.Width * (maximum - val) / (maximum - minimum));
                // Swapped when the value went down, so the rectangle width stays non-negative.
                if (a > b)
                {
                    c = a;
                    a = b;
                    b = c;
                }
                rct = new Rectangle((int) a, 0, (int) b - (int) a, ClientSize.Height);
                Invalidate(rct);

                // A temporary Graphics is needed only for MeasureString and is disposed at the end
                // of the setter.
                Graphics g = CreateGraphics();
                if (ShowElement == ProgressBarEx1.ShowPart.Timing)
                {
                    // перерисовка времени начала слева
                    if (val != minimum)
                    {
                        s = (showDate ? dtStart.ToString() : dtStart.ToLongTimeString());
                        sz = g.MeasureString(s, Font);
                        ret = new Size((int) sz.Width + 1, (int) sz.Height + 1);
                        // Covers the top-left corner where OnPaint draws the start time, padded by
                        // 4 px.
                        Invalidate(new Rectangle(0, 0, ret.Width + 4, ret.Height + 4));
                        _dt = DateTime.Now;
                        ticks = (_dt - dtStart).Ticks;
                        // Projected finish is the elapsed ticks per unit of progress times the
                        // whole range, with the tick division done first in integers. Example:
                        // range 0..100, Value 25, 60 s elapsed gives 600,000,000 / 25 * 100 =
                        // 2,400,000,000 ticks, so the finish is 4 minutes after the start.
                        dtN = dtStart.AddTicks(ticks / (Value - Minimum) * (Maximum - Minimum));

                        s = (showDate ? dtN.ToString() : dtN.ToLongTimeString());
                        sz = g.MeasureString(s, Font);
                        ret = new Size((int) sz.Width + 1, (int) sz.Height + 1);
                        // Covers the top-right region where the finish time is drawn
                        // right-aligned.
                        Invalidate(new Rectangle(Size.Width - (int) sz.Width - 2, 0, ret.Width + 4, ret.Height + 4));

                        // а теперь перерисовка оставшегося времени
                        ts = dtN - _dt;
                        // Picks the shortest format that fits: a day count with H:MM:SS, then
                        // H:MM:SS, then MM:SS. It must match the formats in OnPaint so the
                        // invalidated area covers the drawn string. In the example above 3 minutes
                        // remain, shown as 03:00.
                        if (ts.Days > 0)
                        {
                            s = string.Format("{0}дн. {1}:{2:00}:{3:00}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
                        }
                        else if (ts.Hours > 0)
                        {
                            s = string.Format("{0}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                        }
                        else
                        {
                            s = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
                        }
                        sz = g.MeasureString(s, Font);
                        ret = new Size((int) sz.Width + 1, (int) sz.Height + 1);
                        // The bottom-centre region of the remaining time is widened 10 px each
                        // side, so a previous string of slightly different width is covered too.
                        Invalidate(new Rectangle((Size.Width - (int) sz.Width) / 2 - 10, Size.Height - (int) sz.Height - 1 - 2, ret.Width + 20, ret.Height + 4));
                    }
                }
                else if (ShowElement != ProgressBarEx1.ShowPart.Text)
                {
                    // Builds the same string OnPaint will draw, so its measured size locates the
                    // region. Percent uses integer division: value 37 in 0..200 gives 100*37/200 =
                    // 18%. Value uses thousands grouping.
                    s = ShowElement == ProgressBarEx1.ShowPart.Percent ? string.Format("{0}%", 100L * (val - minimum) / (maximum - minimum)) : ShowElement == ProgressBarEx1.ShowPart.Value ? string.Format("{0:#,#}", val) : text;

                    sz = g.MeasureString(s, Font);
                    ret = new Size((int) sz.Width + 1, (int) sz.Height + 1);
                    // The default position is centred horizontally and at the bottom. The
                    // alignment checks below mirror the placement in OnPaint.
                    a = (Size.Width - sz.Width) / 2;
                    b = Size.Height - sz.Height - 2;

                    if (textAlignment == ContentAlignment.MiddleLeft || textAlignment == ContentAlignment.TopLeft || textAlignment == ContentAlignment.BottomLeft)
                    {
                        a = 1;
                    }
                    else if (textAlignment == ContentAlignment.MiddleRight || textAlignment == ContentAlignment.TopRight || textAlignment == ContentAlignment.BottomRight)
                    {
                        a = Size.Width - sz.Width - 1;
                    }
                    if (textAlignment == ContentAlignment.MiddleRight || textAlignment == ContentAlignment.MiddleLeft || textAlignment == ContentAlignment.MiddleCenter)
                    {
                        b = (Size.Height - sz.Height) / 2;
                    }
                    else if (textAlignment == ContentAlignment.TopRight || textAlignment == ContentAlignment.TopLeft || textAlignment == ContentAlignment.TopCenter)
                    {
                        b = 1;
                    }
                    // Padded 20 px left and right, so the old text is also covered when its width
                    // changed by less than that.
                    Invalidate(new Rectangle((int) a - 20, (int) b - 2, ret.Width + 40, ret.Height + 4));
                }
                g.Dispose();
            }
        }
        /// <summary>
        /// Нужно ли отображать дату?
        /// </summary>
        public bool ShowDate
        {
            get
            {
                return showDate;
            }
            set
            {
                showDate = value;
            }
        }
        #endregion

        #region Методы
        /// <summary>
        /// Запускает процесс
        /// </summary>
        public void Start()
        {
            dtStart = DateTime.Now;
            Invalidate();
            started = true;
        }
        /// <summary>
        /// Заканчивает работу
        /// </summary>
        public void End()
        {
            started = false;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            float w;
            RectangleF rct;
            RectangleF rctDone;
            string r;
            SizeF tFont;
            DateTime _dt, dtN;
            long ticks;
            float x, y;
            SolidBrush b;
            SolidBrush bShadow;
            System.TimeSpan ts;

            try
            {
                // Nothing is painted in the designer.
                if (DesignMode)
                    return;
                Graphics g = e.Graphics;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                // The filled width is the client width minus the share still left to go. Value =
                // Minimum gives 0 and Value = Maximum gives the full width. With width 200, range
                // 0..100 and value 30 it is 200 - 140 = 60.
                w = ClientSize.Width - ClientSize.Width * (maximum - val) / (maximum - minimum);
                rct = new RectangleF(0, 0, w, ClientSize.Height);
                rctDone = new RectangleF(0, w, ClientSize.Width, ClientSize.Height);
                // The gradient brush is built only for a non-empty rectangle, so a zero fill at
                // Minimum skips it.
                if (rct.Height > 0 && rct.Width > 0)
                {
                    LinearGradientBrush br = new LinearGradientBrush(rct, backColorTop, backColorBottom, LinearGradientMode.Vertical);
                    g.FillRectangle(br, rct);
                    br.Dispose();
                }
                if (rctDone.Height > 0 && rctDone.Width > 0)
                {
                    SolidBrush br = new SolidBrush(BackColor);
                    g.FillRectangle(br, rctDone);
                    br.Dispose();
                }

                // With no overlay, only the bar is painted.
                if (ShowElement == ProgressBarEx1.ShowPart.None)
                {
                    return;
                }
                b = new SolidBrush(this.ForeColor);
                bShadow = new SolidBrush(ForeColorShadow);
                try
                {
                    // Nothing is shown while the value equals Minimum. Otherwise the start time
                    // goes top-left, the projected finish top-right and the remaining time
                    // bottom-centre, using the same projection and formats as the Value setter.
                    if (ShowElement == ProgressBarEx1.ShowPart.Timing)
                    {
                        // отображение времени, по которому можно определить, когда процесс начался
                        if (val != minimum)
                        {
                            r = (showDate ? dtStart.ToString() : dtStart.ToLongTimeString());

                            tFont = g.MeasureString(r, Font);
                            Size szTxt = new Size((int) tFont.Width + 1, (int) tFont.Height + 1);
                            DrawText(g, 1, 1, r);

                            _dt = DateTime.Now;

                            ticks = (_dt - dtStart).Ticks;
                            dtN = dtStart.AddTicks(ticks / (Value - Minimum) * (Maximum - Minimum));

                            r = (showDate ? dtN.ToString() : dtN.ToLongTimeString());

                            tFont = g.MeasureString(r, Font);
                            Size szTxtR = new Size((int) tFont.Width + 1, (int) tFont.Height + 1);
                            DrawText(g, Size.Width - tFont.Width, 1, r);


                            // определяем оставшееся время и отображаем
                            ts = dtN - _dt;
                            if (ts.Days > 0)
                            {
                                r = string.Format("{0}дн. {1}:{2:00}:{3:00}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
                            }
                            else if (ts.Hours > 0)
                            {
                                r = string.Format("{0}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                            }
                            else
                            {
                                r = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
                            }
                            tFont = g.MeasureString(r, Font);
                            Size szTxtT = new Size((int) tFont.Width + 1, (int) tFont.Height + 1);
                            DrawText(g, (Size.Width - tFont.Width) / 2, Size.Height - tFont.Height - 1, r);
                        }
                    }
                    else
                    {
                        // The Text case falls through both conditions to the text field.
                        r = ShowElement == ProgressBarEx1.ShowPart.Percent ? string.Format("{0}%", 100L * (val - minimum) / (maximum - minimum)) : ShowElement == ProgressBarEx1.ShowPart.Value ? string.Format("{0:#,#}", val) : text;

                        // сохраняем координаты и размер текста
                        tFont = g.MeasureString(r, Font);
                        Size szFontX = new Size((int) tFont.Width + 1, (int) tFont.Height + 1);
                        // Left and Right alignments move x, Middle and Top alignments move y, and
                        // Bottom alignments keep the default y.
                        x = (Size.Width - tFont.Width) / 2;
                        y = Size.Height - tFont.Height - 1;

                        if (textAlignment == ContentAlignment.MiddleLeft || textAlignment == ContentAlignment.TopLeft || textAlignment == ContentAlignment.BottomLeft)
                        {
                            x = 1;
                        }
                        else if (textAlignment == ContentAlignment.MiddleRight || textAlignment == ContentAlignment.TopRight || textAlignment == ContentAlignment.BottomRight)
                        {
                            x = Size.Width - tFont.Width - 1;
                        }
                        if (textAlignment == ContentAlignment.MiddleRight || textAlignment == ContentAlignment.MiddleLeft || textAlignment == ContentAlignment.MiddleCenter)
                        {
                            y = (Size.Height - tFont.Height) / 2;
                        }
                        else if (textAlignment == ContentAlignment.TopRight || textAlignment == ContentAlignment.TopLeft || textAlignment == ContentAlignment.TopCenter)
                        {
                            y = 1;
                        }
                        // Отображаем текст

                        DrawText(g, x, y, r);
                    }
                }
                finally
                {
                    // Brushes are disposed even when drawing throws. The outer catch then discards
                    // the exception, leaving whatever was already painted.
                    if (b != null)
                    {
                        b.Dispose();
                    }

                    if (bShadow != null)
                    {
                        bShadow.Dispose();
                    }
                }

            }
            catch
            {
            }
        }

        // отображение 3d-текста
        void DrawText(Graphics g, float x, float y, string txt)
        {
            // Up draws a white copy one pixel up-left and a black copy one pixel down-right, then
            // the ForeColor text on top. Down swaps the two offsets. With None, only the ForeColor
            // text is drawn at (x, y).
            SolidBrush b = new SolidBrush(this.ForeColor);
            if (Text3dStyle == Font3DStyle.Up)
            {
                g.DrawString(txt, Font, System.Drawing.Brushes.White, x - 1, y - 1);
                g.DrawString(txt, Font, System.Drawing.Brushes.Black, x + 1, y + 1);
            }
            else if (Text3dStyle == Font3DStyle.Down)
            {
                g.DrawString(txt, Font, System.Drawing.Brushes.White, x + 1, y + 1);
                g.DrawString(txt, Font, System.Drawing.Brushes.Black, x - 1, y - 1);
            }
            g.DrawString(txt, Font, b, x, y);
            if (b != null)
            {
                b.Dispose();
            }
        }
        #endregion
    }
}
