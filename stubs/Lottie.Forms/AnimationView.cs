// Stand-in for Lottie.Forms.AnimationView: reads the animation's length from its JSON and plays it on a Forms timer.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public class AnimationView : View
    {
        TimeSpan duration;
        int playId;
        bool hasAnimation;

        public bool IsAnimating { get; private set; }

        public event EventHandler OnFinishedAnimation;

        public event EventHandler<Exception> OnFailure;

        public void SetAnimationFromStream(Stream stream)
        {
            try
            {
                var header = (LottieHeader)new DataContractJsonSerializer(typeof(LottieHeader)).ReadObject(stream);
                duration = TimeSpan.FromSeconds(header.FrameRate > 0 ? (header.OutPoint - header.InPoint) / header.FrameRate : 0);
                hasAnimation = true;
            }
            catch (Exception ex)
            {
                hasAnimation = false;
                OnFailure?.Invoke(this, ex);
            }
        }

        /// <summary>
        /// Nothing is drawn: the stub waits out the length (op − ip) / fr and then raises
        /// OnFinishedAnimation once, with no looping. For example, ip 0, op 90 and fr 30 give 3
        /// seconds.
        /// </summary>
        public void PlayAnimation()
        {
            if (!hasAnimation)
                return;
            var id = ++playId;
            IsAnimating = true;
            Device.StartTimer(duration > TimeSpan.Zero ? duration : TimeSpan.FromMilliseconds(1), () =>
            {
                if (IsAnimating && id == playId)
                {
                    IsAnimating = false;
                    Device.BeginInvokeOnMainThread(() => OnFinishedAnimation?.Invoke(this, EventArgs.Empty));
                }
                return false;
            });
        }

        public void StopAnimation()
        {
            playId++;
            IsAnimating = false;
        }

        [DataContract]
        class LottieHeader
        {
            [DataMember(Name = "fr")] public double FrameRate { get; set; }
            [DataMember(Name = "ip")] public double InPoint { get; set; }
            [DataMember(Name = "op")] public double OutPoint { get; set; }
        }
    }
}
