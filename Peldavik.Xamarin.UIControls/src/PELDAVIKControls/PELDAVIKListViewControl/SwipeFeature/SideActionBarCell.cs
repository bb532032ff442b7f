using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature
{
    /// <summary>
    /// A swipe row: the actions sit at its right side under the content; a swipe to the left
    /// slides the content away to show them, a swipe to the right closes them.
    /// </summary>
    public class SideActionBarCell : BaseActionViewCell
    {
        private readonly Grid holder = new Grid { ColumnSpacing = 0 };
        private View contextView;
        private View swipeTarget;

        public SideActionBarCell()
        {
            View = holder;
        }

        protected override void OnViewsChanged()
        {
            holder.Children.Clear();
            contextView = ContextTemplate?.CreateContent() as View;
            if (contextView != null)
            {
                contextView.HorizontalOptions = LayoutOptions.End;
                holder.Children.Add(contextView);
            }
            if (Content != null && Content != swipeTarget)
            {
                swipeTarget = Content;
                var open = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
                open.Swiped += (sender, e) => Scroll(ScrollDirection.Open);
                Content.GestureRecognizers.Add(open);
                var close = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
                close.Swiped += (sender, e) => Scroll(ScrollDirection.Close);
                Content.GestureRecognizers.Add(close);
            }
            if (Content != null)
            {
                holder.Children.Add(Content);
            }
        }

        /// <summary>
        /// Opens or closes the actions.
        /// </summary>
        public void Scroll(ScrollDirection direction)
        {
            if (Content == null || contextView == null)
            {
                return;
            }
            var offset = direction == ScrollDirection.Open ? -contextView.Width : 0;
            Content.TranslationX = offset;
            State = direction == ScrollDirection.Open ? ScrollState.Opened : ScrollState.Closed;
        }
    }
}
