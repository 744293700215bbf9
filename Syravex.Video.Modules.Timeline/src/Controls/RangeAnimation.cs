/*
 * Animates a DateTimeRange from From to To, moving its start and its end separately along straight
 * lines as the clock progresses. As a Freezable it creates new instances through
 * CreateInstanceCore, and it reports DateTimeRange as the property type it animates.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Timeline.Controls
{
    internal class RangeAnimation : AnimationTimeline
    {
        public static readonly DependencyProperty FromProperty = DependencyProperty.Register("From", typeof(DateTimeRange), typeof(RangeAnimation), new PropertyMetadata(DateTimeRange.Empty));

        public DateTimeRange From
        {
            get
            {
                return ((DateTimeRange)(base.GetValue(FromProperty)));
            }
            set
            {
                base.SetValue(FromProperty, value);
            }
        }

        public static readonly DependencyProperty ToProperty = DependencyProperty.Register("To", typeof(DateTimeRange), typeof(RangeAnimation), new PropertyMetadata(DateTimeRange.Empty));

        public DateTimeRange To
        {
            get
            {
                return ((DateTimeRange)(base.GetValue(ToProperty)));
            }
            set
            {
                base.SetValue(ToProperty, value);
            }
        }

        public override Type TargetPropertyType
        {
            get
            {
                return typeof(DateTimeRange);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new RangeAnimation();
        }

        /// <summary>
        /// Ignores the default origin and destination values. Example: From 0–100 s and To 50–200 s
        /// at progress 0.5 give 25–150 s. CurrentProgress is read with .Value, so the clock must
        /// have a progress value.
        /// </summary>
        public override Object GetCurrentValue(Object defaultOriginValue, Object defaultDestinationValue, AnimationClock animationClock)
        {
            double progress = animationClock.CurrentProgress.Value;

            DateTime start = From.StartTime.AddSeconds(progress * (To.StartTime - From.StartTime).TotalSeconds);
            DateTime end = From.EndTime.AddSeconds(progress * (To.EndTime - From.EndTime).TotalSeconds);

            return new DateTimeRange(start, end);
        }
    }
}
