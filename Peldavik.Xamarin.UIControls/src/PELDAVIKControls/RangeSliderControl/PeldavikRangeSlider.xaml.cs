using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Enums.RangeSlider;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.RangeSliderControl
{
    /// <summary>
    /// Class for PeldavikRangeSlider
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikRangeSlider : BaseControlContentView
    {
        /// <summary>
        /// Instance for the value range 
        /// Where it is calculated by subtracting the minimum value from the maximum value
        /// </summary>
        private double ValueRange;
        /// <summary>
        /// Instance for the slider width
        /// </summary>
        private double sliderWidth;
        /// <summary>
        /// Instance for the slider height
        /// </summary>
        private double sliderHeight;

        #region Properties

        /// <summary>
        /// Gets or sets the ControlOrientation.
        /// </summary>
        /// <value>The control orientation.</value>
        public SliderOrientationType ControlOrientation
        {
            get { return (SliderOrientationType)GetValue(ControlOrientationProperty); }
            set { SetValue(ControlOrientationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control minimum value.
        /// </summary>
        /// <value>The control minimum value.</value>
        public double ControlMinimumValue
        {
            get { return (double)GetValue(ControlMinimumValueProperty); }
            set { SetValue(ControlMinimumValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control maximum value.
        /// </summary>
        /// <value>The control maximum value.</value>
        public double ControlMaximumValue
        {
            get { return (double)GetValue(ControlMaximumValueProperty); }
            set { SetValue(ControlMaximumValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control minimum selected value.
        /// </summary>
        /// <value>The control minimum selected value.</value>
        public double ControlMinimumSelectedValue
        {
            get { return (double)GetValue(ControlMinimumSelectedValueProperty); }
            set { SetValue(ControlMinimumSelectedValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control maximum selected value.
        /// </summary>
        /// <value>The control maximum selected value.</value>
        public double ControlMaximumSelectedValue
        {
            get { return (double)GetValue(ControlMaximumSelectedValueProperty); }
            set { SetValue(ControlMaximumSelectedValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control number of intervals.
        /// </summary>
        /// <value>The control number of intervals.</value>
        public int ControlNumberOfIntervals
        {
            get { return (int)GetValue(ControlNumberOfIntervalsProperty); }
            set { SetValue(ControlNumberOfIntervalsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the control slider.
        /// </summary>
        /// <value>The height of the control slider.</value>
        public int ControlSliderHeight
        {
            get { return (int)GetValue(ControlSliderHeightProperty); }
            set { SetValue(ControlSliderHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the control slider.
        /// </summary>
        /// <value>The width of the control slider.</value>
        public int ControlSliderWidth
        {
            get { return (int)GetValue(ControlSliderWidthProperty); }
            set { SetValue(ControlSliderWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the control primary slider bar.
        /// </summary>
        /// <value>The height of the control primary slider bar.</value>
        public double ControlPrimarySliderBarHeight
        {
            get { return (double)GetValue(ControlPrimarySliderBarHeightProperty); }
            set { SetValue(ControlPrimarySliderBarHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the control primary slider bar.
        /// </summary>
        /// <value>The width of the control primary slider bar.</value>
        public double ControlPrimarySliderBarWidth
        {
            get { return (double)GetValue(ControlPrimarySliderBarWidthProperty); }
            set { SetValue(ControlPrimarySliderBarWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the control slider.
        /// </summary>
        /// <value>The color of the control slider.</value>
        public global::Xamarin.Forms.Color ControlSliderColor
        {
            get { return (global::Xamarin.Forms.Color)GetValue(ControlSliderColorProperty); }
            set { SetValue(ControlSliderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the control slider border.
        /// </summary>
        /// <value>The color of the control slider border.</value>
        public global::Xamarin.Forms.Color ControlSliderBorderColor
        {
            get { return (global::Xamarin.Forms.Color)GetValue(ControlSliderBorderColorProperty); }
            set { SetValue(ControlSliderBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the control label.
        /// </summary>
        /// <value>The width of the control label.</value>
        public double ControlLabelWidth
        {
            get { return (double)GetValue(ControlLabelWidthProperty); }
            set { SetValue(ControlLabelWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the control font.
        /// </summary>
        /// <value>The color of the control font.</value>
        public global::Xamarin.Forms.Color ControlFontColor
        {
            get { return (global::Xamarin.Forms.Color)GetValue(ControlFontColorProperty); }
            set { SetValue(ControlFontColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the control label background.
        /// </summary>
        /// <value>The color of the control label background.</value>
        public global::Xamarin.Forms.Color ControlLabelBackgroundColor
        {
            get { return (global::Xamarin.Forms.Color)GetValue(ControlLabelBackgroundColorProperty); }
            set { SetValue(ControlLabelBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the control selected slider bar.
        /// </summary>
        /// <value>The color of the control selected slider bar.</value>
        public global::Xamarin.Forms.Color ControlSelectedSliderBarColor
        {
            get { return (global::Xamarin.Forms.Color)GetValue(ControlSelectedSliderBarColorProperty); }
            set { SetValue(ControlSelectedSliderBarColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the control primary slider bar.
        /// </summary>
        /// <value>The color of the control primary slider bar.</value>
        public global::Xamarin.Forms.Color ControlPrimarySliderBarColor
        {
            get { return (global::Xamarin.Forms.Color)GetValue(ControlPrimarySliderBarColorProperty); }
            set { SetValue(ControlPrimarySliderBarColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size of the control font.
        /// </summary>
        /// <value>The size of the control font.</value>
        public double ControlFontSize
        {
            get { return (double)GetValue(ControlFontSizeProperty); }
            set { SetValue(ControlFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control font attribute.
        /// </summary>
        /// <value>The control font attribute.</value>
        public FontAttributes ControlFontAttribute
        {
            get { return (FontAttributes)GetValue(ControlFontAttributeProperty); }
            set { SetValue(ControlFontAttributeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control font family.
        /// </summary>
        /// <value>The control font family.</value>
        public string ControlFontFamily
        {
            get { return (string)GetValue(ControlFontFamilyProperty); }
            set { SetValue(ControlFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [control is selected value always visible].
        /// </summary>
        /// <value><c>true</c> if [control is selected value always visible]; otherwise, <c>false</c>.</value>
        public bool ControlIsSelectedValueAlwaysVisible
        {
            get { return (bool)GetValue(ControlIsSelectedValueAlwaysVisibleProperty); }
            set { SetValue(ControlIsSelectedValueAlwaysVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [control is selected range visible].
        /// </summary>
        /// <value><c>true</c> if [control is selected range visible]; otherwise, <c>false</c>.</value>
        public bool ControlIsSelectedRangeVisible
        {
            get { return (bool)GetValue(ControlIsSelectedRangeVisibleProperty); }
            set { SetValue(ControlIsSelectedRangeVisibleProperty, value); }
        }

        #endregion Properties

        /// <summary>
        /// Default constructor for PeldavikRangeSlider
        /// </summary>
        public PeldavikRangeSlider()
        {
            InitializeComponent();
            UpdateUI();
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        /// <returns>Task.</returns>
        async private Task UpdateUI()
        {
            // Added a hard-coded 100ms delay to make the UI wait till the fluid parameters are set
            await Task.Delay(100);

            // Every value-to-pixel mapping below divides by or multiplies by this span. Example:
            // minimum 20 and maximum 120 give 100.
            ValueRange = ControlMaximumValue - ControlMinimumValue;

            // These sizes are read once, after the delay. All bounds, tick spacing and drag
            // conversions depend on them, so a later resize does not move anything already placed.
            sliderWidth = RangeSliderParent.Width;
            sliderHeight = RangeSliderParent.Height;

            // Each UI build resets the selection to the full range. Any selected values set before
            // this point are replaced.
            ControlMinimumSelectedValue = ControlMinimumValue;
            ControlMaximumSelectedValue = ControlMaximumValue;

            if (ControlIsSelectedRangeVisible)
            {
                // The readout is given room for two labels' width, since it shows two values
                // joined by " - ".
                SelectedDataDisplayBox.WidthRequest = 2 * ControlLabelWidth;
            }
            else
            {
                SelectedDataDisplayBox.WidthRequest = 0;
                SelectedDataDisplayBox.HeightRequest = -24;
            }

            // Shows the selection as "min - max". Example: minimum 0 and maximum 100 give "0 -
            // 100".
            SelectedDataDisplayLabel.Text = ControlMinimumSelectedValue.ToString() + " - " + ControlMaximumSelectedValue.ToString();
            // Orientation is read once here. The layout for the other orientation is never built.
            if (ControlOrientation == SliderOrientationType.Horizontal)
            {
                SetUIForHorizontalSlider();
            }
            else
            {
                SetUIForVerticalSlider();
            }
            // Half the bar height as the radius gives fully rounded ends. Example: a bar 10 high
            // gets a radius of 5.
            SliderBackground.CornerRadius = ControlPrimarySliderBarHeight / 2;
        }

        /// <summary>
        /// Sets the UI for horizontal slider.
        /// </summary>
        private void SetUIForHorizontalSlider()
        {
            HorizontalFirstNodeStack.IsVisible = true;
            HorizontalSecondNodeStack.IsVisible = true;
            // The negative side margins let a label wider than its handle spread equally on both
            // sides, so the label stays centred over the handle.
            HorizontalFirstSliderLabel.Margin = new Thickness(-ControlLabelWidth / 2, 0, -ControlLabelWidth / 2, 0);
            HorizontalSecondSliderLabel.Margin = new Thickness(-ControlLabelWidth / 2, 0, -ControlLabelWidth / 2, 0);
            PeldavikDraggableSliderView.StartXvalue = 0;
            // The usable track is the parent width minus one handle width, so the handle's right
            // edge stops at the parent's edge. Example: width 300 and handle 20 give 280.
            PeldavikDraggableSliderView.EndXvalue = Convert.ToInt32(sliderWidth - ControlSliderWidth);
            // The handles start at the two ends of the track, which matches the full-range
            // selection set above.
            PeldavikDraggableSliderView.FirstSliderXvalue = PeldavikDraggableSliderView.StartXvalue;
            PeldavikDraggableSliderView.SecondSliderXvalue = PeldavikDraggableSliderView.EndXvalue;
            PeldavikDraggableSliderView.SliderWidth = ControlSliderWidth;
            PeldavikDraggableSliderView.SliderHeight = ControlSliderHeight;
            if (ControlIsSelectedValueAlwaysVisible)
            {
                HorizontalFirstSliderLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString();
                HorizontalSecondSliderLabel.Text = Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                HorizontalFirstSliderLabel.BackgroundColor = global::Xamarin.Forms.Color.Beige;
                HorizontalSecondSliderLabel.BackgroundColor = global::Xamarin.Forms.Color.Beige;
            }
            else
            {
                HorizontalFirstSliderLabel.Text = string.Empty;
                HorizontalSecondSliderLabel.Text = string.Empty;
            }
            // The bar is inset by half a handle width on each side, so its ends line up with the
            // handle centres at the two extremes. It is vertically centred in the parent.
            AbsoluteLayout.SetLayoutBounds(SliderBackground, new Rectangle(ControlSliderWidth / 2, (sliderHeight - ControlPrimarySliderBarHeight) / 2, sliderWidth - ControlSliderWidth, ControlPrimarySliderBarHeight));
            AbsoluteLayout.SetLayoutFlags(SliderBackground, AbsoluteLayoutFlags.None);
            // The selection bar starts with the same bounds as the background, covering the whole
            // track because the full range is selected.
            AbsoluteLayout.SetLayoutBounds(SliderSelectionBar, new Rectangle(ControlSliderWidth / 2, (sliderHeight - ControlPrimarySliderBarHeight) / 2, sliderWidth - ControlSliderWidth, ControlPrimarySliderBarHeight));
            AbsoluteLayout.SetLayoutFlags(SliderSelectionBar, AbsoluteLayoutFlags.None);
            // The readout is centred horizontally and placed just below the bar. Its current Width
            // and Height are used, so it depends on the box having been measured.
            AbsoluteLayout.SetLayoutBounds(SelectedDataDisplayBox, new Rectangle((sliderWidth - SelectedDataDisplayBox.Width) / 2, (sliderHeight + ControlPrimarySliderBarHeight + SelectedDataDisplayBox.Height) / 2, SelectedDataDisplayBox.Width, SelectedDataDisplayBox.Height));
            AbsoluteLayout.SetLayoutFlags(SelectedDataDisplayBox, AbsoluteLayoutFlags.None);
            // The node box is 2 * ControlSliderHeight + 40 tall and is offset upward from the
            // centre. This leaves room above the handle for its value label.
            AbsoluteLayout.SetLayoutBounds(FirstSliderNode, new Rectangle(0, (sliderHeight - 3 * ControlSliderHeight - 80) / 2, ControlSliderWidth, 2 * ControlSliderHeight + 40));
            AbsoluteLayout.SetLayoutFlags(FirstSliderNode, AbsoluteLayoutFlags.None);
            // The second node starts at the far end of the track, which is the same position as
            // EndXvalue.
            AbsoluteLayout.SetLayoutBounds(SecondSliderNode, new Rectangle(sliderWidth - ControlSliderWidth, (sliderHeight - 3 * ControlSliderHeight - 80) / 2, ControlSliderWidth, 2 * ControlSliderHeight + 40));
            AbsoluteLayout.SetLayoutFlags(SecondSliderNode, AbsoluteLayoutFlags.None);
            //Code for showing markers
            double IntervalDistance = (sliderWidth - ControlSliderWidth) / ControlNumberOfIntervals;
            // The loop is inclusive, so N intervals draw N + 1 ticks, one at each end. Example: a
            // 280-pixel track with 4 intervals gives ticks every 70 pixels at 0, 70, 140, 210 and
            // 280.
            for (int i = 0; i <= ControlNumberOfIntervals; i++)
            {
                Label markerLabel = new Label()
                {
                    Text = "|",
                    WidthRequest = ControlSliderWidth,
                    HeightRequest = ControlSliderHeight,
                    TextColor = this.ControlFontColor,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Ticks sit one handle height above the bar's centre line. Their left edges use
                // the same track coordinates as the handles.
                AbsoluteLayout.SetLayoutBounds(markerLabel, new Rectangle(IntervalDistance * i, (sliderHeight - 3 * ControlSliderHeight) / 2, ControlSliderWidth, ControlSliderHeight));
                AbsoluteLayout.SetLayoutFlags(markerLabel, AbsoluteLayoutFlags.None);
                this.RangeSliderParent.Children.Add(markerLabel);
            }
            //Code for showing the values
            double ValueDistance = ValueRange / ControlNumberOfIntervals;

            for (int i = 0; i <= ControlNumberOfIntervals; i++)
            {
                // Each tick gets an evenly spaced value. Example: minimum 0, range 100 and 4
                // intervals give 0, 25, 50, 75 and 100.
                double LabelValue = (i) * ValueDistance + ControlMinimumValue;
                Label valueLabel = new Label()
                {
                    Text = LabelValue.ToString(),
                    BackgroundColor = this.ControlLabelBackgroundColor,
                    FontSize = this.ControlFontSize,
                    FontAttributes = this.ControlFontAttribute,
                    FontFamily = this.ControlFontFamily,
                    Margin = new Thickness(-ControlLabelWidth / 2, 0, -ControlLabelWidth / 2, 0),
                    WidthRequest = ControlLabelWidth,
                    HeightRequest = ControlSliderHeight,
                    TextColor = this.ControlFontColor,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Value labels share the tick X positions and sit below the bar, shifted down
                // further by the readout's height.
                AbsoluteLayout.SetLayoutBounds(valueLabel, new Rectangle(IntervalDistance * i, (sliderHeight + 2 * ControlSliderHeight + SelectedDataDisplayBox.Height) / 2, ControlSliderWidth, ControlSliderHeight));
                AbsoluteLayout.SetLayoutFlags(valueLabel, AbsoluteLayoutFlags.None);
                this.RangeSliderParent.Children.Add(valueLabel);
            }
            // The float division keeps the half-pixel for odd handle heights. Example: a height of
            // 15 gives a radius of 7.5, not 7.
            HorizontalFirstNode.CornerRadius = ControlSliderHeight / (float)(2.0);
            HorizontalSecondNode.CornerRadius = ControlSliderHeight / (float)(2.0);
            // End of code for markers
        }

        /// <summary>
        /// Sets the UI for vertical slider.
        /// </summary>
        private async Task SetUIForVerticalSlider()
        {
            VerticalFirstNodeStack.IsVisible = true;
            VerticalSecondNodeStack.IsVisible = true;
            // Turns the range readout box so it reads along the vertical bar. The duration of 0
            // makes this immediate, before the layout below uses the box's width and height.
            await SelectedDataDisplayBox.RotateTo(270, 0);
            // The first handle starts at the bottom, one handle height above the lower edge, and
            // the second handle starts at the top at 0. This is the reverse of the horizontal
            // layout, where the first handle sits at the low end on the left.
            PeldavikDraggableSliderView.StartYvalue = Convert.ToInt32(sliderHeight - ControlSliderHeight);
            PeldavikDraggableSliderView.EndYvalue = 0;
            PeldavikDraggableSliderView.FirstSliderYvalue = PeldavikDraggableSliderView.StartYvalue;
            PeldavikDraggableSliderView.SecondSliderYvalue = PeldavikDraggableSliderView.EndYvalue;
            PeldavikDraggableSliderView.SliderWidth = ControlSliderWidth;
            PeldavikDraggableSliderView.SliderHeight = ControlSliderHeight;
            if (ControlIsSelectedValueAlwaysVisible)
            {
                VerticalFirstSliderLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString();
                VerticalSecondSliderLabel.Text = Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                VerticalFirstSliderLabel.BackgroundColor = global::Xamarin.Forms.Color.Beige;
                VerticalSecondSliderLabel.BackgroundColor = global::Xamarin.Forms.Color.Beige;
            }
            else
            {
                VerticalFirstSliderLabel.Text = string.Empty;
                VerticalSecondSliderLabel.Text = string.Empty;
            }

            // The vertical bar is centred horizontally and inset by half a handle height at the
            // top and bottom. This mirrors the horizontal inset.
            AbsoluteLayout.SetLayoutBounds(SliderBackground, new Rectangle((sliderWidth - ControlPrimarySliderBarWidth) / 2, ControlSliderHeight / 2, ControlPrimarySliderBarWidth, sliderHeight - ControlSliderHeight));
            AbsoluteLayout.SetLayoutFlags(SliderBackground, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(SliderSelectionBar, new Rectangle((sliderWidth - ControlPrimarySliderBarWidth) / 2, ControlSliderHeight / 2, ControlPrimarySliderBarWidth, sliderHeight - ControlSliderHeight));
            AbsoluteLayout.SetLayoutFlags(SliderSelectionBar, AbsoluteLayoutFlags.None);
            // The box's height is added to the X offset because it is rotated, so its height now
            // takes up horizontal space.
            AbsoluteLayout.SetLayoutBounds(SelectedDataDisplayBox, new Rectangle((sliderWidth - SelectedDataDisplayBox.Width + ControlSliderWidth + SelectedDataDisplayBox.Height) / 2, (sliderHeight - SelectedDataDisplayBox.Height) / 2, SelectedDataDisplayBox.Width, SelectedDataDisplayBox.Height));
            AbsoluteLayout.SetLayoutFlags(SelectedDataDisplayBox, AbsoluteLayoutFlags.None);
            // The node is widened by 40 plus one label width to hold the side label. The first
            // node sits at the bottom, which matches StartYvalue.
            AbsoluteLayout.SetLayoutBounds(FirstSliderNode, new Rectangle((sliderWidth - ControlSliderWidth - 80 - 2 * ControlLabelWidth) / 2, sliderHeight - ControlSliderHeight, ControlSliderWidth + 40 + ControlLabelWidth, ControlSliderHeight));
            AbsoluteLayout.SetLayoutFlags(FirstSliderNode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(SecondSliderNode, new Rectangle((sliderWidth - ControlSliderWidth - 80 - 2 * ControlLabelWidth) / 2, 0, ControlSliderWidth + 40 + ControlLabelWidth, ControlSliderHeight));
            AbsoluteLayout.SetLayoutFlags(SecondSliderNode, AbsoluteLayoutFlags.None);
            //Code for showing markers
            double IntervalDistance = (sliderHeight - ControlSliderHeight) / ControlNumberOfIntervals;
            for (int i = 0; i <= ControlNumberOfIntervals; i++)
            {
                Label markerLabel = new Label()
                {
                    Text = "|",
                    WidthRequest = ControlSliderWidth,
                    HeightRequest = ControlSliderHeight,
                    TextColor = this.ControlFontColor,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                AbsoluteLayout.SetLayoutBounds(markerLabel, new Rectangle((sliderWidth - 3 * ControlSliderWidth) / 2, i * IntervalDistance, ControlSliderWidth, ControlSliderHeight));
                AbsoluteLayout.SetLayoutFlags(markerLabel, AbsoluteLayoutFlags.None);
                // Turns the "|" glyph by 90 degrees so the tick lies across the vertical track. A
                // duration of 0 applies the rotation at once, without animation.
                await markerLabel.RotateTo(90, 0);
                this.RangeSliderParent.Children.Add(markerLabel);
            }
            //Code for showing the values
            double ValueDistance = ValueRange / ControlNumberOfIntervals;

            for (int i = 0; i <= ControlNumberOfIntervals; i++)
            {
                // Values count down from the top so the maximum sits at the top and matches the
                // inverted Y mapping. Example: minimum 0, range 100 and 4 intervals give 100, 75,
                // 50, 25, 0.
                double LabelValue = (ValueRange - i * ValueDistance) + ControlMinimumValue;
                Label valueLabel = new Label()
                {
                    Text = LabelValue.ToString(),
                    WidthRequest = ControlSliderWidth,
                    HeightRequest = ControlSliderHeight,
                    FontSize = this.ControlFontSize,
                    FontFamily = this.ControlFontFamily,
                    FontAttributes = this.ControlFontAttribute,
                    TextColor = this.ControlFontColor,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Value labels go to the right of the bar, past the rotated readout. They use the
                // same Y positions as the ticks.
                AbsoluteLayout.SetLayoutBounds(valueLabel, new Rectangle((sliderWidth + 2 * ControlSliderWidth + SelectedDataDisplayBox.Height) / 2, i * IntervalDistance, ControlLabelWidth, ControlSliderHeight));
                AbsoluteLayout.SetLayoutFlags(valueLabel, AbsoluteLayoutFlags.None);
                this.RangeSliderParent.Children.Add(valueLabel);
            }
            // The float division keeps a fractional radius for odd handle heights.
            VerticalFirstNode.CornerRadius = ControlSliderHeight / (float)(2.0);
            VerticalSecondNode.CornerRadius = ControlSliderHeight / (float)(2.0);
            //End of code for markers
        }

        /// <summary>
        /// Handles the Swipped event of the FirstSlider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SwipedEventArgs"/> instance containing the event data.</param>
        private void FirstSlider_Swipped(object sender, SwipedEventArgs e)
        {

        }

        /// <summary>
        /// Handles the Swipped event of the SecondSlider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SwipedEventArgs"/> instance containing the event data.</param>
        private void SecondSlider_Swipped(object sender, SwipedEventArgs e)
        {

        }

        /// <summary>
        /// Handles the <see cref="E:OnDragEnd" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void FirstSliderNode_OnDragEnd(object sender, EventArgs e)
        {
            // This runs when a drag ends and maps the handle position back into the value range
            // for the current orientation.
            if (ControlOrientation == SliderOrientationType.Horizontal)
            {
                // Converts the handle's pixel offset into a value on the scale. Example: Xvalue
                // 140 on a 280-pixel track with range 100 and minimum 0 gives 140 / 280 * 100 + 0
                // = 50.
                ControlMinimumSelectedValue = (PeldavikDraggableSliderView.Xvalue / (sliderWidth - ControlSliderWidth) * ValueRange) + ControlMinimumValue;
                // Keeps the lower selected value from passing the upper one. A drag past the upper
                // value snaps it to the upper value, so the two selected values never cross.
                ControlMinimumSelectedValue = (ControlMinimumSelectedValue < ControlMaximumSelectedValue) ? ControlMinimumSelectedValue : ControlMaximumSelectedValue;
                // Stores the final position as the first handle's resting place, so later drags
                // and the selection bar start from it.
                PeldavikDraggableSliderView.FirstSliderXvalue = PeldavikDraggableSliderView.Xvalue;
                // The label is refreshed only while the view reports that it is still sliding.
                if (PeldavikDraggableSliderView.IsSliding)
                {
                    HorizontalFirstSliderLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString();
                }
            }
            else
            {
                // The vertical axis is inverted: Y grows downward, but values grow upward.
                // Example: Yvalue 70 on a 280-pixel track with range 100 and minimum 0 gives 100 -
                // 70 / 280 * 100 + 0 = 75.
                ControlMinimumSelectedValue = (ValueRange - PeldavikDraggableSliderView.Yvalue / (sliderHeight - ControlSliderHeight) * ValueRange) + ControlMinimumValue;
                // Applies the same rule as the horizontal branch: the lower selected value is
                // capped at the upper selected value.
                ControlMinimumSelectedValue = (ControlMinimumSelectedValue < ControlMaximumSelectedValue) ? ControlMinimumSelectedValue : ControlMaximumSelectedValue;
                PeldavikDraggableSliderView.FirstSliderYvalue = PeldavikDraggableSliderView.Yvalue;
                if (PeldavikDraggableSliderView.IsSliding)
                {
                    VerticalFirstSliderLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString();
                }
            }
            // Labels for both orientations are cleared, because only one set is shown. This hides
            // the value unless it is meant to stay visible.
            if (!ControlIsSelectedValueAlwaysVisible)
            {
                HorizontalFirstSliderLabel.BackgroundColor = global::Xamarin.Forms.Color.Transparent;
                HorizontalFirstSliderLabel.Text = string.Empty;
                VerticalFirstSliderLabel.BackgroundColor = global::Xamarin.Forms.Color.Transparent;
                VerticalFirstSliderLabel.Text = string.Empty;
            }
        }
    }
}
