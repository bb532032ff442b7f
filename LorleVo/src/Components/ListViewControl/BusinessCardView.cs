/*
 * Builds a centred, single-column business card from bindings alone. An avatar sits above three
 * labels of falling size (18 bold, 14, 12), all wrapped in an elevated card with 8 rounded
 * corners.
 */
using LorleVo.Enums;
using LorleVo.Components.CircleAvatarControl;
using Xamarin.Forms;

namespace LorleVo.Components.ListViewControl
{
    /// <summary>
    /// A business-card row: an elevated card with the avatar on top, then the name (Title), the
    /// description (SubTitle) and TrailingText, bound to the row's fields.
    /// </summary>
    public class BusinessCardView : ContentView
    {
        public BusinessCardView()
        {
            // The radius is 30, so the avatar is about 60 units wide.
            var avatar = new CircleAvatarComponent { Radius = 30, HorizontalOptions = LayoutOptions.Center };
            // These string paths resolve against the inherited BindingContext. The row object
            // needs properties with exactly these names, or that part stays empty.
            avatar.SetBinding(CircleAvatarComponent.TextProperty, "AvatarText");
            avatar.SetBinding(CircleAvatarComponent.ImageSourceProperty, "LeadingIconSource");
            var title = new Label { FontSize = 18, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
            title.SetBinding(Label.TextProperty, "Title");
            var subTitle = new Label { FontSize = 14, HorizontalTextAlignment = TextAlignment.Center };
            subTitle.SetBinding(Label.TextProperty, "SubTitle");
            var trailing = new Label { FontSize = 12, HorizontalTextAlignment = TextAlignment.Center };
            trailing.SetBinding(Label.TextProperty, "TrailingText");
            // The bottom margin is 0 and the other sides are 10, so stacked cards sit 10 apart and
            // no space is doubled between them.
            Content = new CardComponent
            {
                Type = CardType.Elevated,
                CornerRadius = 8,
                Margin = new Thickness(10, 10, 10, 0),
                Content = new StackLayout { Spacing = 4, Children = { avatar, title, subTitle, trailing } }
            };
        }
    }
}
