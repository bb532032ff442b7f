/*
 * Event handlers for a two-thumb range slider, all driven by one shared
 * PeldavikDraggableSliderView. A drag-start handler highlights that thumb's labels and sets
 * SlidingSlider to Start or End. The matching drag-run handler then turns the view's current
 * Xvalue or Yvalue into a selected value and clamps it against the other thumb. It records the
 * thumb's position on the view, refreshes the labels and reshapes the selection bar.
 * SecondSliderNode_OnDragEnd does the same value update for the second thumb, then blanks the
 * labels unless ControlIsSelectedValueAlwaysVisible is set.
 */
using System;
using System.Linq;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Enums.RangeSlider;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.RangeSliderControl
{
    /// <summary>
    /// User Defined Range Slider Class
    /// It uses Draggable Slider from Peldavik Controls
    /// </summary>
    public partial class PeldavikRangeSlider : BaseControlContentView
    {
        private void SecondSliderNode_OnDragEnd(object sender, EventArgs e)
        {
            if (ControlOrientation == SliderOrientationType.Horizontal)
            {
                // The offset divided by the track's travel (width minus thumb width) gives a
                // fraction, which is scaled into the value range. Example: sliderWidth 300, thumb
                // 20, Xvalue 140 gives 0.5; with ValueRange 100 and minimum 0 that is 50.
                ControlMaximumSelectedValue = ((PeldavikDraggableSliderView.Xvalue / (sliderWidth - ControlSliderWidth)) * ValueRange) + ControlMinimumValue;
                // Keeps the maximum selection from dropping below the minimum selection; the two
                // may be equal when the thumbs meet.
                ControlMaximumSelectedValue = (ControlMaximumSelectedValue > ControlMinimumSelectedValue) ? ControlMaximumSelectedValue : ControlMinimumSelectedValue;
                // The stored position is later read by the first thumb's handler to size the
                // selection bar's right margin.
                PeldavikDraggableSliderView.SecondSliderXvalue = PeldavikDraggableSliderView.Xvalue;
                if (PeldavikDraggableSliderView.IsSliding)
                {
                    // Convert.ToInt32 rounds a double to the nearest integer, with halves going to
                    // the even number, so 50.5 shows as 50.
                    HorizontalSecondSliderLabel.Text = Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                }
            }
            else
            {
                // The vertical axis is inverted, so Yvalue 0 at the top maps to the top of the
                // range. Example: height 300, thumb 20, Yvalue 70 gives 0.25; with ValueRange 100
                // and minimum 0 that is 100 - 25 + 0 = 75.
                ControlMaximumSelectedValue = ValueRange - (PeldavikDraggableSliderView.Yvalue / (sliderHeight - ControlSliderHeight) * ValueRange) + ControlMinimumValue;
                ControlMaximumSelectedValue = (ControlMaximumSelectedValue > ControlMinimumSelectedValue) ? ControlMaximumSelectedValue : ControlMinimumSelectedValue;
                PeldavikDraggableSliderView.SecondSliderYvalue = PeldavikDraggableSliderView.Yvalue;
                if (PeldavikDraggableSliderView.IsSliding)
                {
                    VerticalSecondSliderLabel.Text = Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                }
            }

            // Both orientations' labels are cleared here, whichever orientation is active.
            if (!ControlIsSelectedValueAlwaysVisible)
            {
                HorizontalSecondSliderLabel.BackgroundColor = Color.Transparent;
                HorizontalSecondSliderLabel.Text = string.Empty;
                VerticalSecondSliderLabel.BackgroundColor = Color.Transparent;
                VerticalSecondSliderLabel.Text = string.Empty;
            }
        }

        private void FirstSliderNode_OnDragRun(object sender, EventArgs e)
        {
            if (ControlOrientation == SliderOrientationType.Horizontal)
            {
                ControlMinimumSelectedValue = ((PeldavikDraggableSliderView.Xvalue / (sliderWidth - ControlSliderWidth)) * ValueRange) + ControlMinimumValue;
                // Mirrors the second thumb's clamp: the minimum selection may not exceed the
                // maximum selection.
                ControlMinimumSelectedValue = ControlMinimumSelectedValue < ControlMaximumSelectedValue ? ControlMinimumSelectedValue : ControlMaximumSelectedValue;
                PeldavikDraggableSliderView.FirstSliderXvalue = PeldavikDraggableSliderView.Xvalue;
                if (PeldavikDraggableSliderView.IsSliding)
                {
                    HorizontalFirstSliderLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString();
                    SelectedDataDisplayLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString() + " - " + Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                }             
                // Thickness takes left, top, right, bottom. The bar starts at the first thumb and
                // ends at the second thumb's far edge. Example: width 300, second thumb at 200,
                // thumb width 20 gives a right margin of 80.
                SliderSelectionBar.Margin = new Thickness(PeldavikDraggableSliderView.FirstSliderXvalue, 0.00, sliderWidth - PeldavikDraggableSliderView.SecondSliderXvalue - ControlSliderWidth, 0.00);
            }
            else
            {
                // Uses the same inverted vertical mapping as the second thumb.
                ControlMinimumSelectedValue = ValueRange - ((PeldavikDraggableSliderView.Yvalue / (sliderHeight - ControlSliderHeight)) * ValueRange) + ControlMinimumValue;
                ControlMinimumSelectedValue = ControlMinimumSelectedValue < ControlMaximumSelectedValue ? ControlMinimumSelectedValue : ControlMaximumSelectedValue;
                PeldavikDraggableSliderView.FirstSliderYvalue = PeldavikDraggableSliderView.Yvalue;
                if (PeldavikDraggableSliderView.IsSliding)
                {
                    VerticalFirstSliderLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString();
                    SelectedDataDisplayLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString() + " - " + Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                }
                    
                // In vertical mode the second thumb holds the larger value and sits higher, so it
                // sets the top margin. The first thumb sets the bottom margin: height 300, first
                // thumb at 250, thumb 20 gives 30.
                SliderSelectionBar.Margin = new Thickness(0.00, PeldavikDraggableSliderView.SecondSliderYvalue, 0.00, sliderHeight - PeldavikDraggableSliderView.FirstSliderYvalue - ControlSliderHeight);
            }
        }

        private void SecondSliderNode_OnDragRun(object sender, EventArgs e)
        {
            if (ControlOrientation == SliderOrientationType.Horizontal)
            {
                ControlMaximumSelectedValue = ((PeldavikDraggableSliderView.Xvalue / (sliderWidth - ControlSliderWidth)) * ValueRange) + ControlMinimumValue;
                ControlMaximumSelectedValue = (ControlMaximumSelectedValue > ControlMinimumSelectedValue) ? ControlMaximumSelectedValue : ControlMinimumSelectedValue;
                PeldavikDraggableSliderView.SecondSliderXvalue = PeldavikDraggableSliderView.Xvalue;
                if (PeldavikDraggableSliderView.IsSliding)
                {
                    HorizontalSecondSliderLabel.Text = Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                    SelectedDataDisplayLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString() + " - " + Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                }
                // The first thumb's stored X gives the left margin, so moving either thumb keeps
                // the bar spanning both.
                SliderSelectionBar.Margin = new Thickness(PeldavikDraggableSliderView.FirstSliderXvalue, 0.00, sliderWidth - PeldavikDraggableSliderView.SecondSliderXvalue - ControlSliderWidth, 0.00);
            }
            else
            {
                // Inverted vertical mapping, as in the drag-end handler.
                ControlMaximumSelectedValue = ValueRange - ((PeldavikDraggableSliderView.Yvalue / (sliderHeight - ControlSliderHeight)) * ValueRange) + ControlMinimumValue;
                ControlMaximumSelectedValue = (ControlMaximumSelectedValue > ControlMinimumSelectedValue) ? ControlMaximumSelectedValue : ControlMinimumSelectedValue;
                PeldavikDraggableSliderView.SecondSliderYvalue = PeldavikDraggableSliderView.Yvalue;
                if (PeldavikDraggableSliderView.IsSliding)
                {
                    VerticalSecondSliderLabel.Text = Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                    SelectedDataDisplayLabel.Text = Convert.ToInt32(ControlMinimumSelectedValue).ToString() + " - " + Convert.ToInt32(ControlMaximumSelectedValue).ToString();
                }
                SliderSelectionBar.Margin = new Thickness(0.00, PeldavikDraggableSliderView.SecondSliderYvalue, 0.00, sliderHeight - PeldavikDraggableSliderView.FirstSliderYvalue - ControlSliderHeight);
            }
        }

        private void FirstSliderNode_OnDragStart(object sender, EventArgs e)
        {
            // Highlights the label in both orientations so a value shows while dragging; the
            // drag-end handler resets it to transparent.
            HorizontalFirstSliderLabel.BackgroundColor    = Color.Beige;           
            VerticalFirstSliderLabel.BackgroundColor = Color.Beige;

            // Tells the shared draggable view that the first (minimum) thumb is the one now
            // moving.
            PeldavikDraggableSliderView.SlidingSlider = SliderPosition.Start;
        }

        private void SecondSliderNode_OnDragStart(object sender, EventArgs e)
        {
            HorizontalSecondSliderLabel.BackgroundColor    = Color.Beige;
            VerticalSecondSliderLabel.BackgroundColor = Color.Beige;
            // Marks the second (maximum) thumb as the one now moving.
            PeldavikDraggableSliderView.SlidingSlider = SliderPosition.End;
        }
    }
}
