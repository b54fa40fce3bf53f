/*
 * Draws the tick marks of the zoom slider's track as filled rectangles, with the slider's Maximum
 * at the top of the control and Minimum at the bottom. OnRender draws either the explicit Ticks
 * list or evenly spaced ticks from TickFrequency. It then draws the values in the MajorTicks
 * property on top as full-width lines, while ordinary ticks are one third of the control's width.
 * Ticks that fall exactly on Minimum or Maximum are skipped. Changing MajorTicks invalidates the
 * visual, so OnRender runs again.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Collections.ObjectModel;

namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// 倍率を指定するスライダーのバー(両端の部分以外)の描画を行うクラスです。
    /// </summary>
    public class ZoomSliderTickBar : TickBar
    {
        /// <summary>目盛線の高さ。</summary>
        private const double TickLineHeight = 3.0;
        /// <summary>目盛線の幅。</summary>
        private const double TickLineWidth = 3.0;

        /// <summary>
        /// 主要目盛線の値を格納しておくプロパティの名前
        /// </summary>
        public const string MajorTicksPropertyName = "MajorTicks";

        /// <summary>
        /// 主要目盛線の値を格納しておくプロパティ。
        /// </summary>
        public static readonly DependencyProperty MajorTicksProperty =
                                                                    DependencyProperty.RegisterAttached(
                                                                                    MajorTicksPropertyName, typeof(Collection<double>), typeof(ZoomSliderTickBar),
                                                                                    new PropertyMetadata(OnMajorTicksChanged));

        /// <summary>
        /// 両端の目盛以外の目盛線を描画するメソッド。
        /// </summary>
        /// <param name="dc">描画内容を表すContext。</param>
        protected override void OnRender(DrawingContext dc)
        {
            // A non-empty Ticks collection takes precedence; TickFrequency is used only when Ticks
            // is null or empty.
            if (Ticks != null && Ticks.Count > 0)
            {
                DrawCustomTickLines(dc);
            }
            else
            {
                DrawTickLinesByTickFrequency(dc);
            }

            // Major ticks are drawn last in both cases, so they lie over any ordinary tick at the
            // same position.
            DrawMajorTickLines(dc);
        }

        /// <summary>
        /// 通常の目盛線を描画します。
        /// </summary>
        /// <param name="dc">描画内容を表すContext。</param>
        private void DrawCustomTickLines(DrawingContext dc)
        {
            double currentWidth;
            double lineSpace = TickLineHeight;
            double range = Maximum - Minimum;

            // The vertical position is (Maximum - tick) / range * ActualHeight. With Minimum 0,
            // Maximum 400 and height 200, a tick at 100 is drawn at y = 300 / 400 * 200 = 150.
            for (int index = 0; index < Ticks.Count; ++index)
            {
                // 主要目盛線(100%)の場合は横幅を広くします。
                if (IsMajorTicks(Ticks[index]))
                {
                    // A tick that is also a major tick gets the full width here, and
                    // DrawMajorTickLines draws it again at the same place.
                    currentWidth = this.ActualWidth;
                }
                else
                {
                    currentWidth = this.ActualWidth / TickLineWidth;
                }

                // 両端以外の目盛を描画する。
                if ((Ticks[index] != Minimum) && (Ticks[index] != Maximum))
                {
                    // 目盛りを逆から描いていく。Minimumが0で点在座標だと最下部に目盛が表示されないため。
                    dc.DrawRectangle(this.Fill, new Pen(),
                                        new Rect(new Point(0, GetPoint(Maximum - Ticks[index], range) * this.ActualHeight), new Size(currentWidth, lineSpace)));
                }
            }

            return;
        }

        /// <summary>
        /// 目盛を頻度(TickFrequency)に応じて描画します。
        /// </summary>
        /// <param name="dc">描画内容を表すコンテキスト。</param>
        private void DrawTickLinesByTickFrequency(DrawingContext dc)
        {
            // Written as a negated comparison so that zero, negative and NaN frequencies all draw
            // nothing.
            if (!(TickFrequency > 0))
            {
                return;
            }

            if (this.ActualHeight <= 0)
            {
                return;
            }

            double tickHeight = TickLineHeight;
            double tickWidth = this.ActualWidth / TickLineWidth;
            // Pixels per frequency step. Frequency 100, height 200 and a range of 400 give an
            // interval of 50, so ticks are drawn at y = 50, 100 and 150; the loop stops before
            // 200, leaving the bottom edge without a tick.
            double tickInterval = TickFrequency * this.ActualHeight / (Maximum - Minimum);
            double height = tickInterval;

            while (height < this.ActualHeight)
            {
                dc.DrawRectangle(this.Fill, new Pen(),
                                        new Rect(new Point(0, height), new Size(tickWidth, tickHeight)));

                height += tickInterval;
            }

            return;
        }

        /// <summary>
        /// 倍率の「100%」の目盛線を描画します。
        /// </summary>
        /// <param name="dc">描画内容を表すContext。</param>
        private void DrawMajorTickLines(DrawingContext dc)
        {
            if (MajorTicks == null || MajorTicks.Count <= 0)
            {
                return;
            }

            double lineHeight = TickLineHeight;
            double lineWidth = this.ActualWidth;
            double range = Maximum - Minimum;
            double majorTickPosition;

            foreach (object majorTick in MajorTicks)
            {
                // Each entry is unboxed as a double, which matches the Collection<double> type the
                // property is read as.
                majorTickPosition = (double) majorTick;

                if ((majorTickPosition != Minimum) && (majorTickPosition != Maximum))
                {
                    dc.DrawRectangle(this.Fill, new Pen(),
                                        new Rect(new Point(0, GetPoint(Maximum - majorTickPosition, range) * ActualHeight),
                                        new Size(lineWidth, lineHeight)));
                }
            }

            return;
        }

        /// <summary>
        /// スライダー上の点在を取得します。
        /// </summary>
        /// <param name="currentValue">現在スライダーのつまみが乗っている想定の値。</param>
        /// <param name="range">設定可能な最小値(Minimum)から最大値(Maximum)までの間の範囲。</param>
        /// <returns>範囲に対する比率。</returns>
        private double GetPoint(double currentValue, double range)
        {
            // Divides the distance from Maximum by the full range, giving 0 at Maximum and 1 at
            // Minimum; the callers multiply this by ActualHeight.
            return currentValue / range;
        }

        /// <summary>
        /// 指定された値を持つ目盛りが主要目盛であるかどうかをチェックします
        /// </summary>
        /// <param name="tickPosition">主要目盛かどうかをチェックしたい目盛の位置</param>
        /// <returns>主要目盛であればtrue,そうでなければfalse</returns>
        private bool IsMajorTicks(double tickPosition)
        {
            bool retVal = false;
            Collection<double> majorTicks = this.MajorTicks;

            if (majorTicks != null && majorTicks.Count > 0)
            {
                // Uses exact equality, so a tick counts as major only when its value matches a
                // MajorTicks entry exactly.
                retVal = majorTicks.Contains(tickPosition);
            }

            return retVal;
        }

        /// <summary>
        /// 主要目盛の値が変更された際に再描画を呼び出すメソッド。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e"><see cref="DependencyPropertyChangedEventArgs"/></param>
        private static void OnMajorTicksChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The property is registered as attached, so the sender may be some other type; only a
            // ZoomSliderTickBar is redrawn.
            ZoomSliderTickBar tickBar = sender as ZoomSliderTickBar;

            if (tickBar != null)
            {
                tickBar.InvalidateVisual();
            }

            return;
        }

        /// <summary>
        /// 主要目盛の値を設定または取得します。
        /// </summary>
        public Collection<double> MajorTicks
        {
            get { return (Collection<double>) GetValue(MajorTicksProperty); }
            set { SetValue(MajorTicksProperty, value); }
        }
    }
}
