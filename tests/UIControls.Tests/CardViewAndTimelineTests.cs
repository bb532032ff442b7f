/*
 * Tests two controls from the UI controls library on the stub platform. The first is a card view
 * whose Control* properties must reach its named inner views, and which fades out on a sideways
 * swipe. The second is a timeline list that gives each step an icon according to its status.
 * Gestures are raised straight on the recognizers, and Until polls for effects the controls apply
 * after their own delays.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IndicatorDirection = Peldavik.Xamarin.UIControls.Enums.CardView.IndicatorDirection;
using Peldavik.Xamarin.UIControls.Enums.TimelineControlEnum;
using Peldavik.Xamarin.UIControls.Interfaces.TimelineControl;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.CardView;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.TimelineControlView;
using Xamarin.Forms;
using Xunit;
using static UIControls.Tests.Gestures;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class CardViewAndTimelineTests
    {
        [Fact]
        public async Task CardPropertiesReachTheirViewsAndASideSwipeFadesIt()
        {
            var content = new Label { Text = "body" };
            var card = new PeldavikCardViewControl
            {
                ControlIndicatorColor = Color.Red,
                ControlIndicatorWidth = 6,
                ControlIndicatorPosition = IndicatorDirection.Right,
                ControlContent = content,
                ControlBorderColor = Color.Blue,
                ControlBorderWidth = new Thickness(2),
                ControlCornerRadius = 8
            };
            var indicator = card.FindByName<BoxView>("Indicator");
            var main = card.FindByName<Frame>("mainCard");
            Assert.Equal(Color.Red, indicator.Color);
            Assert.Equal(6, indicator.WidthRequest);
            // The Right position puts the indicator in column 1 of the card's grid.
            Assert.Equal(1, Grid.GetColumn(indicator));
            Assert.Same(content, card.FindByName<Frame>("Content").Content);
            // The border width becomes the outer frame's padding and the border colour its
            // background, so the border is that frame showing around the content.
            Assert.Equal(new Thickness(2), main.Padding);
            Assert.Equal(Color.Blue, main.BackgroundColor);
            Assert.Equal(8f, main.CornerRadius);
            card.ControlShowIndicator = false;
            Assert.False(indicator.IsVisible);

            Swipe(main, SwipeDirection.Up);
            // An upward swipe leaves the card fully visible; only a sideways swipe fades it.
            Assert.Equal(1, main.Opacity);
            Swipe(main, SwipeDirection.Left);
            // The fade finishes after the swipe returns, so opacity is polled.
            await Until(() => main.Opacity == 0);
        }

        /// <summary>
        /// A minimal ITimeline; only Status and StatusText are used by the test.
        /// </summary>
        class Step : ITimeline
        {
            public TimelineControlStatus Status { get; set; }
            public string StatusText { get; set; }
            public string StatusDetails { get; set; }
            public string StatusUpdateDate { get; set; }
        }

        [Fact]
        public async Task TimelineGivesEachStatusItsIconAndCompletedStepsALine()
        {
            var timeline = new PeldavikTimelineControlView
            {
                ControlCompletedStatusIcon = "done.svg",
                ControlNotStartedStatusIcon = "todo.svg",
                ControlFailedStatusIcon = "failed.svg",
                ControlItemsSource = new List<ITimeline>
                {
                    new Step { Status = TimelineControlStatus.Completed, StatusText = "Ordered" },
                    new Step { Status = TimelineControlStatus.NotStarted, StatusText = "Shipped" },
                    new Step { Status = TimelineControlStatus.Failed, StatusText = "Delivered" }
                }
            };
            var list = timeline.FindByName<ListView>("TimelineList");
            // TemplatedItems builds the cells without a renderer, and index i matches the
            // ItemsSource order.
            var cells = Enumerable.Range(0, 3).Select(i => (ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[i]).ToList();
            // Appearing is raised on each cell, as when it scrolls into view, before any icon is
            // read.
            cells.ForEach(c => c.SendAppearing());
            var grids = cells.Select(c => (Grid)c.View).ToList();
            // Child 0 of a cell's grid is its status image. The result is null if the source is
            // not a file image.
            string Icon(int row) => (((Image)grids[row].Children[0]).Source as FileImageSource)?.File;

            // The test waits until the last cell has its icon, then checks the others.
            await Until(() => Icon(2) == "failed.svg");
            Assert.Equal("done.svg", Icon(0));
            Assert.Equal("todo.svg", Icon(1));
            Assert.Equal("Ordered", ((Label)grids[0].Children[3]).Text);
            // Child 2 is the line, shown for the completed step and hidden for the step not
            // started.
            Assert.True(grids[0].Children[2].IsVisible);
            Assert.False(grids[1].Children[2].IsVisible);
        }
    }
}
