/*
 * A circular draggable button that exposes an icon, a corner radius, a background colour and a tap
 * command as bindable properties. Assigning the corner radius fires a change callback that resizes
 * the frame and icon image from that one value. A tap gives brief visual feedback: the frame dims,
 * then a background delay restores full opacity on the main thread.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;
using Button = Xamarin.Forms.Button;

using Label = Xamarin.Forms.Label;
using Grid = Xamarin.Forms.Grid;
using Image = Xamarin.Forms.Image;
using Xamarin.Forms.Xaml;
using Peldavik.Xamarin.Interface.UIControls;
using Peldavik.Xamarin.UIControls.Models;
using Xamarin.Essentials;
using FFImageLoading.Svg.Forms;
using Peldavik.Xamarin.UIControls.BaseControls;
using System.Windows.Input;

namespace Peldavik.Xamarin.UIControls
{
    public partial class PELDAVIKDraggableButton : PELDAVIKDraggableView
    {

        public static readonly BindableProperty ControlIconProperty =
            BindableProperty.Create(nameof(ControlIcon), typeof(string), typeof(PELDAVIKDraggableButton), string.Empty);

        public string ControlIcon
        {
            get
            {
                return (string)GetValue(ControlIconProperty);
            }
            set
            {
                SetValue(ControlIconProperty, value);
            }
        }

        /// <summary>
        /// Registered only on ControlCornerRadiusProperty, so newValue is always the property's
        /// int.
        /// </summary>
        private static void OnControlRadiusPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var customControlObject = (PELDAVIKDraggableButton)bindable;
            customControlObject.UpdateControlSize((int)newValue);
        }

        /// <summary>
        /// The default is 0, and the callback runs only on an actual change, so sizes are not
        /// derived from the radius until a different value is set.
        /// </summary>
        public static readonly BindableProperty ControlCornerRadiusProperty =
            BindableProperty.Create(nameof(ControlCornerRadius), typeof(int), typeof(PELDAVIKDraggableButton), 0, propertyChanged: OnControlRadiusPropertyChanged);

        public int ControlCornerRadius
        {
            get
            {
                return (int)GetValue(ControlCornerRadiusProperty);
            }
            set
            {
                SetValue(ControlCornerRadiusProperty, value);
            }
        }

        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(PELDAVIKDraggableButton), Color.Default);

        public Color BackgroundColor
        {
            get
            {
                return (Color)GetValue(BackgroundColorProperty);
            }
            set
            {
                SetValue(BackgroundColorProperty, value);
            }
        }

        public static readonly BindableProperty ControlTapCommandProperty =
            BindableProperty.Create(nameof(ControlTapCommand), typeof(ICommand), typeof(PELDAVIKDraggableButton), null);

        public ICommand ControlTapCommand
        {
            get
            {
                return (ICommand)GetValue(ControlTapCommandProperty);
            }
            set
            {
                SetValue(ControlTapCommandProperty, value);
            }
        }

        public PELDAVIKDraggableButton()
        {

            // Builds the XAML elements, including outerFrame and imgSource, which the size and tap
            // code use.
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs only the press feedback.
        /// </summary>
        private void Control_Tapped(object sender, EventArgs args)
        {
            ControlTouchEffect();
        }

        /// <summary>
        /// The radius is doubled to a diameter so the frame is square and, with that corner radius,
        /// round. The image is inset by 20 (10 on each side). For example, a radius of 30 gives a
        /// 60×60 frame and a 40×40 image.
        /// </summary>
        private void UpdateControlSize(int cornerRadius)
        {
            this.outerFrame.CornerRadius = cornerRadius;
            this.outerFrame.HeightRequest = cornerRadius * 2;
            this.outerFrame.WidthRequest = cornerRadius * 2;
            this.imgSource.HeightRequest = cornerRadius * 2 - 20;
            this.imgSource.WidthRequest = cornerRadius * 2 - 20;
        }
        private void ControlTouchEffect()
        {
            // Dimming happens at once on the calling thread.
            this.outerFrame.Opacity = 0.7;

            // The delay runs on the thread pool so the caller is not blocked. The opacity reset is
            // marshalled back to the main thread because it changes a UI element. Each tap
            // schedules its own reset.
            Task.Run(async () =>
            {
                await Task.Delay(100);
                Device.BeginInvokeOnMainThread(() =>
                {
                    this.outerFrame.Opacity = 1;
                });
            });
        }
    }
}
