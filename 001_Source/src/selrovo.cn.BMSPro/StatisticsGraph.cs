/*
 * Draws a bar chart (histogram) of a list of float samples as a bitmap. The constructors store the
 * samples, record their extremes and either keep default split points, spread evenly spaced ones
 * between two extremes, or take caller-supplied ones. GetBargraph draws the axes, then asks
 * GetRectangleFs for one bar per bucket. GetRectangleFs gets its bar positions from
 * GetTopLeftPointFOfSegment, which gets the per-bucket counts from GetSampleNumbersOfPerSegment.
 * Each bucket's upper bound and count then label the bars.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;

namespace selrovo.cn.BMSPro
{
    /// 统计图形辅助类
    public class StatisticsGraph
    {
        private List<float> Samples = null;

        private int NumberOfSegments = 10;//最大值和最小值直接的等分数量

        /// <summary>
        /// Filled by Init; GetDemarcation reads them only when no extremum was specified.
        /// </summary>
        private double MaxSample = 0.0d;
        private double MinSample = 0.0d;


        /// <summary>
        /// Upper bound of the last bucket; samples above it fall in no bucket and are not drawn.
        /// </summary>
        private int MaxExtremum = 3700;//最大极值

        /// <summary>
        /// Must be ascending, because each bucket is bounded by the previous entry.
        /// </summary>
        private float[] Demarcation = new float[] { 10, 20, 30, 40, 50, 60, 70, 80, 90 };//极值分割点（第一个只有一个极值点）
        public int MinExtremum = 0; //最小极值

        /// <summary>
        /// Tells GetDemarcation whether to keep MaxExtremum and MinExtremum or derive them from the
        /// samples.
        /// </summary>
        private bool _hasSpecifiedExtremum = true;

        /// <summary>
        /// Keeps the default split points and MaxExtremum.
        /// </summary>
        public StatisticsGraph(List<float> samples)
        {
            Init(samples);
        }

        public StatisticsGraph(List<float> samples, int numberOfSegments)
        {
            HasSpecifiedExtremum = false;
            // Init must run first, because GetDemarcation reads MaxSample and MinSample.
            Init(samples);
            NumberOfSegments = numberOfSegments;
            Demarcation = GetDemarcation();
        }

        public StatisticsGraph(List<float> samples, int numberOfSegments, int maxExtremum)
        {
            HasSpecifiedExtremum = true;

            // Set before GetDemarcation, which divides the range up to this value.
            MaxExtremum = maxExtremum;

            Init(samples);
            NumberOfSegments = numberOfSegments;
            Demarcation = GetDemarcation();
        }

        public StatisticsGraph(List<float> samples, float[] demarcation, int maxExtremum)
        {
            HasSpecifiedExtremum = true;
            Init(samples);

            // Set after Init; this constructor never calls GetDemarcation, so ordering here
            // doesn't matter.
            MaxExtremum = maxExtremum;

            Demarcation = demarcation;
            NumberOfSegments = demarcation.Count();
        }

        private void Init(List<float> samples)
        {
            Samples = samples;
            // LINQ Max and Min throw InvalidOperationException on an empty list, so at least one
            // sample is required.
            MaxSample = Samples.Max();
            MinSample = Samples.Min();
        }

        public bool HasSpecifiedExtremum
        {
            get
            {
                return _hasSpecifiedExtremum;
            }

            private set
            {
                _hasSpecifiedExtremum = value;
            }
        }

        /// 根据最大值和最小值直接的等分数量获得分割点数组
        private float[] GetDemarcation()
        {
            if (NumberOfSegments <= 1)
                return null;

            // N segments need N-1 inner split points; the outer bounds are the extremes.
            float[] result = new float[NumberOfSegments - 1];

            if (!HasSpecifiedExtremum)
            {
                // Widens the range by one unit past the floored extremes. Example: samples from
                // 2.5 to 17.3 with 4 segments give Min=1 and Max=18.
                MaxExtremum = Convert.ToInt32(Math.Floor(MaxSample)) + 1;
                MinExtremum = Convert.ToInt32(Math.Floor(MinSample)) - 1;
            }

            int distanceMaxMin = MaxExtremum - MinExtremum;
            // Continuing the example, 17 / 4 = 4.25, so the points are 5.25, 9.5 and 13.75.
            float distanceSegment = (distanceMaxMin * 1.0f) / NumberOfSegments;
            for (int i = 0; i < NumberOfSegments - 1; i++)
            {
                // MinExtremum is still 0 here during construction unless it was derived above.
                result[i] = MinExtremum + distanceSegment * (i + 1);
            }
            return result;
        }


        private Dictionary<float, int> GetSampleNumbersOfPerSegment()
        {
            Dictionary<float, int> result = new Dictionary<float, int>();
            List<float> riseDemarcation = new List<float>();
            foreach (float item in Demarcation)
            {
                riseDemarcation.Add(item);
            }
            // Appending MaxExtremum as the final upper bound yields one more bucket than there are
            // split points.
            riseDemarcation.Add(MaxExtremum);

            for (int i = 0; i < riseDemarcation.Count; i++)
            {
                int samplenNmbers = 0;
                foreach (float item in Samples)
                {
                    if (i == 0)
                    {
                        // The first bucket has no lower bound, so every sample at or below the
                        // first point, including negatives, is counted there.
                        if (item <= riseDemarcation[i])
                        {
                            samplenNmbers++;
                        }
                    }
                    else
                    {
                        // Later buckets are half-open (previous, current], so a sample equal to a
                        // split point counts in the lower bucket.
                        if (item <= riseDemarcation[i] && item > riseDemarcation[i - 1])
                        {
                            samplenNmbers++;
                        }
                    }

                }
                // Keyed by the bucket's upper bound; Dictionary.Add throws ArgumentException if
                // two bounds are equal.
                result.Add(riseDemarcation[i], samplenNmbers);
            }
            return result;
        }


        /// 获取每段的高度
        private List<PointF> GetTopLeftPointFOfSegment(PointF bottomLeft, float UsableWidth, float UsableHeight,
            out float widthPerSeg, out float unitHeight,
            out Dictionary<float, int> SampleNumbersOfPerSegment)
        {
            List<PointF> pfList = new List<PointF>();
            SampleNumbersOfPerSegment = GetSampleNumbersOfPerSegment();
            int max = SampleNumbersOfPerSegment.Max(x => x.Value);
            // Divides the width into 2n+1 equal slots and puts bars in the odd slots, leaving gaps
            // between bars and at both ends. Example: width 400 with 4 buckets gives 9 slots of
            // about 44.4.
            widthPerSeg = (UsableWidth * 1.0f) / (SampleNumbersOfPerSegment.Count * 2 + 1);//包含左右2个边距
            // Scales heights so that the bucket with the largest count fills the whole usable
            // height.
            unitHeight = (UsableHeight * 1.0f) / max;
            for (int i = 0; i < SampleNumbersOfPerSegment.Count; i++)
            {
                PointF each = new PointF();
                each.X = bottomLeft.X + ((i * 2 + 1) * widthPerSeg);
                // Screen Y grows downward, so subtracting the bar height from the baseline gives
                // the bar's top edge.
                each.Y = bottomLeft.Y - SampleNumbersOfPerSegment.ElementAt(i).Value * unitHeight;
                pfList.Add(each);
            }
            return pfList;
        }


        private RectangleF[] GetRectangleFs(PointF bottomLeft, float UsableWidth, float UsableHeight, out Dictionary<float, int> SampleNumbersOfPerSegment)
        {
            float widthPerSeg = 0.0f;
            float unitHeight = 0.0f;
            List<PointF> pfList = GetTopLeftPointFOfSegment(bottomLeft, UsableWidth, UsableHeight, out widthPerSeg, out unitHeight, out SampleNumbersOfPerSegment);

            RectangleF[] result = new RectangleF[pfList.Count];
            for (int i = 0; i < pfList.Count; i++)
            {
                // The height equals the one used for the top point, so every bar's bottom edge
                // lands on the baseline.
                result[i] = new RectangleF(pfList[i], new SizeF(widthPerSeg, SampleNumbersOfPerSegment.ElementAt(i).Value * unitHeight));
            }
            return result;
        }



        public Bitmap GetBargraph(int width, int heigh, string XunitName, string YunitName, string familyName = "宋体")
        {
            Font fontRuler = new Font(familyName, 10.0f);

            Bitmap bm = new Bitmap(width, heigh);
            Graphics g = Graphics.FromImage(bm);
            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit; //在工作面上绘制文本字符串时应用的文本呈现模式
            g.PixelOffsetMode = PixelOffsetMode.Half;

            // dis is the margin around the axes; penWidth is extra room subtracted from the
            // drawing area so bars and labels stay clear of the arrowheads.
            int dis = 30, penWidth = 20;
            PointF bottomLeft = new PointF(dis, heigh - dis);
            PointF tup = new PointF(bottomLeft.X, dis);
            PointF tup_left = new PointF(tup.X - 6, tup.Y + 10);
            PointF tup_right = new PointF(tup.X + 6, tup_left.Y);
            g.DrawLines(Pens.Black, new PointF[] { tup_left, tup, tup_right });
            // The Y unit is drawn in parentheses beside the top arrowhead.
            g.DrawString(string.Format("({0})", YunitName), fontRuler, Brushes.Black, tup_left.X - 20, tup.Y - 14);

            PointF right = new PointF((float)(width - dis), bottomLeft.Y);
            PointF right_up = new PointF(right.X - 10, right.Y - 6);
            PointF right_down = new PointF(right_up.X, right.Y + 6);
            g.DrawLines(Pens.Black, new PointF[] { right_up, right, right_down });
            g.DrawString(string.Format("({0})", XunitName), fontRuler, Brushes.Black, right_up.X - 3, right_up.Y + 13);

            // Draws the Y axis down to the origin, then the X axis out to the right.
            g.DrawLines(Pens.Black, new PointF[] { tup, bottomLeft, right });

            // That is, heigh - 80 pixels of bar height and width - 80 pixels of bar width.
            float usableHeigh = bottomLeft.Y - dis - penWidth;
            float usableWidth = width - dis * 2 - penWidth;
            Dictionary<float, int> SampleNumbersOfPerSegment = null;
            RectangleF[] rfs = GetRectangleFs(bottomLeft, usableWidth, usableHeigh, out SampleNumbersOfPerSegment);

            g.FillRectangles(new SolidBrush(Color.FromArgb(70, 161, 185)), rfs);
            string xStr = string.Empty;

            string yStr = string.Empty;
            for (int i = 0; i < SampleNumbersOfPerSegment.Count; i++)
            {
                // The first bucket is labelled with its upper bound only; F0 rounds the bounds to
                // whole numbers.
                if (i == 0)
                    xStr = "X<=" + SampleNumbersOfPerSegment.ElementAt(i).Key.ToString("F0");
                else
                {
                    xStr = string.Format("{0}<X<={1}", SampleNumbersOfPerSegment.ElementAt(i - 1).Key.ToString("F0"), SampleNumbersOfPerSegment.ElementAt(i).Key.ToString("F0"));
                }
                g.DrawString(xStr, fontRuler, Brushes.Black, rfs[i].X - 8, bottomLeft.Y + 5);
                yStr = SampleNumbersOfPerSegment.ElementAt(i).Value.ToString();
                // Each count is drawn just above the top of its bar.
                g.DrawString(yStr, fontRuler, Brushes.Black, rfs[i].X + 3, rfs[i].Y - 13);
            }
            // The caller receives the bitmap and is responsible for disposing of it.
            return bm;
        }


    }
}
