/*
 * A partial list view control whose constructor takes a data source and a data binder. It fills
 * the data source with an item list, then asks the binder to wire the XAML-defined simpleListView.
 * The binder receives three callbacks, and each one forwards to one of the control's bindable
 * command properties. The control also builds a swipe-options row template with two option
 * buttons. Each button's size, colours, text and tap command are bound by name to
 * Swipe{kind}Button* properties of this control, and its visibility comes from the row item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using System.Windows.Input;
using System;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl;
using System.Diagnostics;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{

    public partial class PeldavikSimpleImageListView : BaseControlContentView
    {

        /// <summary>
        /// Set only in the constructor; the data source receives the item list and the binder
        /// connects it to simpleListView.
        /// </summary>
        private readonly IListViewDataSource _dataSource;
        private readonly IListViewDataBinder _dataBinder;

        /// <summary>
        /// Control item tapped command property
        /// </summary>
        public static readonly BindableProperty ListItemTappedCommandProperty = BindableProperty.CreateAttached(nameof(ListItemTappedCommand), typeof(ICommand),
            typeof(PeldavikSimpleImageListView), null, BindingMode.OneWay);
        /// <summary>
        /// Control item tapped command
        /// </summary>
        public ICommand ListItemTappedCommand
        {
            get => (ICommand)GetValue(ListItemTappedCommandProperty);
            set => SetValue(ListItemTappedCommandProperty, value);
        }

        /// <summary>
        /// Control property changed command property
        /// </summary>
        public static readonly BindableProperty ControlPropertyChangedCommandProperty = BindableProperty.Create(nameof(ControlPropertyChangedCommand), typeof(Action<string>),
          typeof(PeldavikSimpleImageListView), null, BindingMode.OneWay);
        /// <summary>
        /// Control property changed command binding
        /// </summary>
        public Action<string> ControlPropertyChangedCommand
        {
            // Receives a string from the binder's property-changed callback; when it is null the
            // callback does nothing.
            set => SetValue(ControlPropertyChangedCommandProperty, value);
            get => (Action<string>)GetValue(ControlPropertyChangedCommandProperty);
        }

        /// <summary>
        /// Swipe option item selection property
        /// </summary>
        public static readonly BindableProperty ListItemOptionSelectionCommandProperty = BindableProperty.CreateAttached(nameof(ListItemOptionSelectionCommand), typeof(ICommand),
          typeof(PeldavikSimpleImageListView), null, BindingMode.OneWay);
        /// <summary>
        /// Has only a setter, so the constructor's option callback reads the value through GetValue
        /// instead of through this property.
        /// </summary>
        public ICommand ListItemOptionSelectionCommand
        {
            set => SetValue(ListItemOptionSelectionCommandProperty, value);
        }

        /// <summary>
        /// InitializeComponent must run before Bind, because simpleListView is created from the
        /// XAML during that call.
        /// </summary>
        public PeldavikSimpleImageListView(IListViewDataSource dataSource, IListViewDataBinder dataBinder)
        {
            // The stopwatch only feeds Debug output and does not affect the control's behaviour.
            var watch = new Stopwatch();
            watch.Start();
            InitializeComponent();
            watch.Stop();
            Debug.WriteLine("Init  Time : "+watch.ElapsedMilliseconds);

            
            // The constructor parameters are stored in the fields.
            _dataSource = dataSource;
            _dataBinder = dataBinder;
            // The item list is assigned before Bind so the binder sees it when it wires the list
            // view.
            _dataSource.ItemList = new System.Collections.Generic.List<string> { "As", "dsd", "zxxz", "Hrtrtrtr" };
            Debug.WriteLine("caching  Time : " + watch.ElapsedMilliseconds);
            // The command properties are read when each callback runs, so this call forwards
            // to the values a binding assigns later.
            _dataBinder.Bind(simpleListView, _dataSource,
                new Command(p => ListItemTappedCommand?.Execute(p)),
                s => ControlPropertyChangedCommand?.Invoke(s),
                new Command(p => ((ICommand)GetValue(ListItemOptionSelectionCommandProperty))?.Execute(p)));
            watch.Start();
            Debug.WriteLine("binding  Time : " + watch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Template holding the primary and secondary swipe option buttons of a row
        /// </summary>
        private DataTemplate CreateSwipeOptionsTemplate()
        {
            // The factory runs once per row, so each row gets its own layout and recognizers.
            // Bindings with source: this follow the control rather than the row item.
            return new DataTemplate(() =>
            {
                var optionsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    BackgroundColor = Color.Transparent,
                    Spacing = 0d
                };
                // The row height and margin of the options follow the control's ControlRowHeight
                // and ControlItemMargin properties.
                optionsLayout.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlRowHeight", source: this));
                optionsLayout.SetBinding(View.MarginProperty, new Binding("ControlItemMargin", source: this));

                // The option's visibility comes from the row item's Option1Visible property, not
                // from the control.
                var option1 = CreateSwipeOptionView("Primary", "Option1Visible");
                // Only the first option gets a StyleId.
                option1.StyleId = "option1";
                optionsLayout.Children.Add(option1);

                var option2 = CreateSwipeOptionView("Secondary", "Option2Visible");
                optionsLayout.Children.Add(option2);

                return optionsLayout;
            });
        }

        /// <summary>
        /// Builds one swipe option button whose look and command come from the Swipe{kind}Button* properties
        /// </summary>
        private StackLayout CreateSwipeOptionView(string buttonKind, string visiblePath)
        {
            // For example, "Primary" gives "SwipePrimaryButton", so the bindings below read
            // SwipePrimaryButtonWidth, SwipePrimaryButtonBackgroundColor, SwipePrimaryButtonText
            // and the other properties with that prefix.
            var buttonPrefix = "Swipe" + buttonKind + "Button";

            var optionLayout = new StackLayout
            {
                Margin = new Thickness(0d),
                Orientation = StackOrientation.Vertical
            };
            optionLayout.SetBinding(VisualElement.WidthRequestProperty, new Binding(buttonPrefix + "Width", source: this));
            // This binding has no source, so it resolves against the BindingContext, which is the
            // row item.
            optionLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));
            // The option's height follows the list view's Height rather than the control's row
            // height.
            optionLayout.SetBinding(VisualElement.HeightRequestProperty, new Binding("Height", source: simpleListView));
            optionLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding(buttonPrefix + "BackgroundColor", source: this));
            // The layout and the label each get a separate recognizer, so a tap on either one
            // raises the same bound command.
            optionLayout.GestureRecognizers.Add(CreateSwipeOptionTap(buttonPrefix));

            var optionLabel = new Label
            {
                IsEnabled = true,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            optionLabel.SetBinding(Label.TextProperty, new Binding(buttonPrefix + "Text", source: this));
            optionLabel.SetBinding(Label.TextColorProperty, new Binding(buttonPrefix + "TextColor", source: this));
            optionLabel.SetBinding(Label.FontAttributesProperty, new Binding(buttonPrefix + "FontAttributes", source: this));
            optionLabel.GestureRecognizers.Add(CreateSwipeOptionTap(buttonPrefix));

            optionLayout.Children.Add(optionLabel);
            return optionLayout;
        }

        /// <summary>
        /// Tap recognizer raising the option's clicked command with the row item as parameter
        /// </summary>
        private TapGestureRecognizer CreateSwipeOptionTap(string buttonPrefix)
        {
            var tapRecognizer = new TapGestureRecognizer();
            // For "SwipeSecondaryButton", the command is read from the control's
            // SwipeSecondaryButtonClickedCommand property.
            tapRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(buttonPrefix + "ClickedCommand", source: this));
            // The "." path binds to the BindingContext itself, so the command receives the tapped
            // row's item.
            tapRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            return tapRecognizer;
        }
    }
}
