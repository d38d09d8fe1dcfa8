/*
 * Draws a countdown on a button, either as a bar filling left to right (Rectangle mode) or as a
 * pie slice sweeping clockwise from twelve o'clock (Pie mode). Each value from the Trigger
 * observable is passed through OnDispatcher and then to start, which sets DueTime to now plus
 * Delay and starts a 16 ms DispatcherTimer. Each tick invalidates the visual so OnRender redraws
 * progress from the time left. Once DateTime.Now passes DueTime, the tick calls OnClick, which
 * moves DueTime to MinValue and stops the timer, so the next render shows the idle look. Unloading
 * disposes the Trigger subscription and stops the timer.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace pelvario.ui.controls
{
    // A button that shows a countdown and clicks itself when the time is up.
    // The problem is that we lack control over the design of buttons in WPF.
    // To accomplish the effect, we use a button with a custom string and custom
    // rendering procedures.
    public class CountDownTimer : Button
    {
        /// <summary>
        /// Created only by start and only when ShowSeconds is true; RenderPie skips the number
        /// while it is null, so turning ShowSeconds on mid-countdown shows nothing until the next
        /// start.
        /// </summary>
        private Typeface _font;
        /// <summary>
        /// Subscription to the current Trigger; replaced whenever Trigger changes and disposed on
        /// unload.
        /// </summary>
        private IDisposable _trigger_sub;
        /// <summary>
        /// Length of each countdown, and also the denominator of the progress fraction in both
        /// render methods.
        /// </summary>
        public TimeSpan Delay { get; set; } = TimeSpan.FromSeconds(2);

        /// <summary>
        /// Starts at construction time, so it is already in the past when first rendered and the
        /// idle look is drawn until start runs.
        /// </summary>
        public DateTime DueTime { get; set; } = DateTime.Now;

        public CountDownTimer()
        {
            // 16 ms gives roughly sixty redraws per second for smooth progress.
            _timer.Interval = TimeSpan.FromMilliseconds(16);
            _timer.Tick += Timer_Tick;

            Unloaded += on_unloaded;
        }

        private void on_unloaded(object sender, RoutedEventArgs e)
        {
            Disposable.dispose(ref _trigger_sub);
            _timer.Stop();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Redraw first so the final frame reflects the current time even on the tick that
            // fires the click.
            InvalidateVisual();

            // Strict comparison; once OnClick stops the timer, no further ticks arrive until start
            // runs again.
            if (DateTime.Now > DueTime)
            {
                OnClick();
            }
        }

        protected override void OnClick()
        {
            // stop the timer when it is clicked before the due time
            DueTime = DateTime.MinValue;
            // DueTime is now MinValue, so both render methods take their idle branch on this
            // redraw.
            InvalidateVisual();
            _timer.Stop();

            base.OnClick();
        }

        /// <summary>
        /// The parameter takes the Trigger's emitted value so this method can be handed straight to
        /// Subscribe. Calling it while a countdown runs pushes DueTime forward, restarting the
        /// countdown from full.
        /// </summary>
        protected void start(object unused = null)
        {
            if (ShowSeconds)
            {
                _font = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            }

            DueTime = DateTime.Now.Add(Delay);
            _timer.Start();
        }

        public static readonly DependencyProperty TriggerProperty =
            DependencyProperty.Register("Trigger", typeof(IObservable<object>), typeof(CountDownTimer),
                new FrameworkPropertyMetadata(null, s_trigger_changed));

        public IObservable<object> Trigger
        {
            get => (IObservable<object>)GetValue(TriggerProperty);
            set => SetValue(TriggerProperty, value);
        }

        private static void s_trigger_changed(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            // The property is registered on CountDownTimer, so d is expected to be one here.
            var self = d as CountDownTimer;
            // Dispose the old subscription first so only the newest Trigger can start the
            // countdown.
            Disposable.dispose(ref self._trigger_sub);

            // A null new value leaves the control with no subscription, so it never starts on its
            // own.
            if (args.NewValue is IObservable<object> obs)
            {
                self._trigger_sub =
                    obs
                        .OnDispatcher()
                        .Subscribe(self.start);
            } 
        }

        public static readonly DependencyProperty SliceBackgroundProperty =
            DependencyProperty.Register("SliceBackground", typeof(Brush), typeof(CountDownTimer), new PropertyMetadata(Brushes.White));

        public Brush SliceBackground
        {
            get => (Brush)GetValue(SliceBackgroundProperty);
            set => SetValue(SliceBackgroundProperty, value);
        }

        public static readonly DependencyProperty SliceStrokeProperty =
            DependencyProperty.Register("SliceStroke", typeof(Pen), typeof(CountDownTimer), new PropertyMetadata(new Pen(Brushes.Firebrick, 1.0)));

        public Pen SliceStroke
        {
            set => SetValue(SliceStrokeProperty, value);
            get => (Pen)GetValue(SliceStrokeProperty);
        }

        public static readonly DependencyProperty PieBackgroundProperty =
            DependencyProperty.Register("PieBackground", typeof(Brush), typeof(CountDownTimer), new PropertyMetadata(Brushes.Black));

        public Brush PieBackground
        {
            get => (Brush)GetValue(PieBackgroundProperty);
            set => SetValue(PieBackgroundProperty, value);
        }

        public static readonly DependencyProperty PieStrokeProperty =
            DependencyProperty.Register("PieStroke", typeof(Pen), typeof(CountDownTimer), new PropertyMetadata(new Pen(Brushes.Black, 1.0)));

        public Pen PieStroke
        {
            set => SetValue(PieStrokeProperty, value);
            get => (Pen)GetValue(PieStrokeProperty);
        }

        public static readonly DependencyProperty ShowSecondsProperty =
            DependencyProperty.Register("ShowSeconds", typeof(bool), typeof(CountDownTimer), new PropertyMetadata(false));

        public bool ShowSeconds
        {
            get => (bool)GetValue(ShowSecondsProperty);
            set => SetValue(ShowSecondsProperty, value);
        }

        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(CountDownTimerMode), typeof(CountDownTimer), new PropertyMetadata(CountDownTimerMode.Rectangle));

        public CountDownTimerMode Mode
        {
            get => (CountDownTimerMode)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }

        protected void RenderPie(DrawingContext dc)
        {

            // The radius comes from the width alone, while the arc below uses half width and half
            // height; a 40x40 control gives r = 20 and c = (20, 20).
            var r = ActualWidth / 2.0;
            var c = new Vector(ActualWidth / 2.0, ActualHeight / 2.0);

            if (DateTime.Now < DueTime)
            {
                dc.DrawEllipse(PieBackground, PieStroke, new Point(ActualWidth / 2.0, ActualHeight / 2.0), r, r);

                const double pi = Math.PI;
                var elapsed = DueTime - DateTime.Now;

                // Example: Delay 2 s with 500 ms left gives 1 - 500/2000 = 0.75 of the way
                // through.
                var percentage_elapsed = 1.0 - elapsed.TotalMilliseconds / Delay.TotalMilliseconds;
                // The modulo keeps the angle in [0, 2π); with 0.75 this is 1.5π.
                var theta_swept = 2 * pi * percentage_elapsed % (2 * pi);

                var center = new Point(0, 0);
                var top = new Point(0, -r) + c;
                // Screen y grows downward, so x = sin and y = -cos measure the angle clockwise
                // from twelve o'clock; 1.5π gives (-r, 0) + c, the nine o'clock point.
                var end = new Point(Math.Sin(theta_swept) * r, Math.Cos(theta_swept) * -r) + c;

                // set points
                var pie = new StreamGeometry();
                using (var gc = pie.Open())
                {
                    // ArcTo has two arcs joining the same points; past half a turn the long one is
                    // required or the slice would shrink instead of grow.
                    bool isLargeArc = theta_swept > pi;
                    // The figure starts at the centre and the line to the top is unstroked, so
                    // SliceStroke outlines only the arc while the fill still covers the wedge.
                    gc.BeginFigure(center + c, isFilled: true, isClosed: false);
                    gc.LineTo(top, isStroked: false, isSmoothJoin: true);
                    gc.ArcTo(end, new Size(c.X, c.Y), 0, isLargeArc, SweepDirection.Clockwise, isStroked: true, isSmoothJoin: true);
                }

                // render geometry
                dc.DrawGeometry(SliceBackground, SliceStroke, pie);

                if (ShowSeconds && _font != null)
                {
                    // Ceiling keeps the number from showing 0 while time remains; 1.2 s left shows
                    // 2.
                    var secs = Math.Ceiling(elapsed.TotalSeconds);
                    var text = new FormattedText($"{secs}", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, _font, FontSize, Foreground);
                    // Shifts the text by half its size so it sits centred on c.
                    var pos = new Point(text.Width / -2.0, text.Height / -2.0) + c;

                    dc.DrawText(text, pos);
                }

            } else
            {
                // Idle look: a plain circle using the button's Background and the top border
                // thickness as the pen width.
                dc.DrawEllipse(Background, new Pen(BorderBrush, BorderThickness.Top), new Point(ActualWidth / 2.0, ActualHeight / 2.0), r, r);
            }
        }

        private void RenderRect(DrawingContext dc)
        {
            var size = new Size(ActualWidth, ActualHeight);
            // A zero or negative thickness gives no pen, so no outline is drawn.
            Pen border = BorderThickness.Top <= 0 ? null : new Pen(BorderBrush, BorderThickness.Top);
            dc.DrawRectangle(Background, border, new Rect(size));

            if (DateTime.Now < DueTime)
            {
                var elapsed = DueTime - DateTime.Now;
                var percentage_elapsed = 1.0 - elapsed.TotalMilliseconds / Delay.TotalMilliseconds;
                // The bar width grows with progress; a 200 px wide control at 0.75 draws a 150 px
                // bar.
                var r = new Rect(0.0, 0.0, size.Width * percentage_elapsed, size.Height);

                dc.DrawRectangle(Foreground, null, r);
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Any other Mode value draws nothing at all.
            switch (Mode)
            {
                case CountDownTimerMode.Rectangle:
                    RenderRect(dc);
                    break;
                case CountDownTimerMode.Pie:
                    RenderPie(dc);
                    break;
                default:
                    break;
            }
        }

        private DispatcherTimer _timer = new DispatcherTimer();

        static CountDownTimer()
        {
            // Makes WPF look up a style keyed to CountDownTimer rather than reuse the Button
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CountDownTimer), new FrameworkPropertyMetadata(typeof(CountDownTimer)));
        }
    }
}
