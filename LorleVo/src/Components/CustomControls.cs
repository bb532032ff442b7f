using System.Windows.Input;
using Xamarin.Forms;

namespace LorleVo.CustomRenderer
{
    /// <summary>
    /// A Switch whose track the Android renderer paints in OnColor.
    /// </summary>
    public class CustomSwitch : Switch
    {
    }

    /// <summary>
    /// A CollectionView that can be pulled down to refresh; the Android renderer draws the spinner,
    /// keeps IsRefreshing in step and runs PullToRefreshCommand.
    /// </summary>
    public class SwipeRefreshCollectionView : CollectionView
    {
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(SwipeRefreshCollectionView), false, BindingMode.TwoWay);
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create(nameof(IsPullToRefreshEnabled), typeof(bool), typeof(SwipeRefreshCollectionView), true);
        public static readonly BindableProperty PullToRefreshCommandProperty = BindableProperty.Create(nameof(PullToRefreshCommand), typeof(ICommand), typeof(SwipeRefreshCollectionView), null);

        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public bool IsPullToRefreshEnabled { get => (bool)GetValue(IsPullToRefreshEnabledProperty); set => SetValue(IsPullToRefreshEnabledProperty, value); }
        public ICommand PullToRefreshCommand { get => (ICommand)GetValue(PullToRefreshCommandProperty); set => SetValue(PullToRefreshCommandProperty, value); }
    }
}
