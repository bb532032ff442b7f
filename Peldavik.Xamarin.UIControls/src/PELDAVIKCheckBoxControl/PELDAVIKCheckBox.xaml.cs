/*
 * Builds a checkbox list. When ControlItemsSource is assigned, OnPropertyChanged creates one
 * PELDAVIKCheckBoxPartialView per CheckBoxItem, styles it from the control's bindable properties,
 * binds its IsChecked two-way to that item and adds it to checkBoxList. An optional header
 * checkbox shows a tri-state summary of the items: RefreshChildUIForState works out checked, mixed
 * (null) or unchecked and shows one of three frames. A tap on the header runs
 * RefreshParentUIForState, which checks or unchecks every item. Item StateChanged events update
 * the header when ControlHeaderEnabled is true, and in single-selection mode they leave only the
 * tapped item checked.
 */
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Helpers;
using Peldavik.Xamarin.UIControls.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKCheckBoxControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikCheckBox : BaseControlContentView
    {
        /// <summary>
        /// Item views in creation order. The binding loop pairs _views[i] with
        /// ControlItemsSource[i] by index, so this list and the collection must line up.
        /// </summary>
        private List<PELDAVIKCheckBoxPartialView> _views;

        public PeldavikCheckBox()
        {
            InitializeComponent();
            _views = new List<PELDAVIKCheckBoxPartialView>();

            // The assembly full name contains spaces and commas, so it is escaped before it goes
            // into the query string of the resource URIs below.
            var assemblyName = Uri.EscapeUriString(typeof(PeldavikCheckBox).Assembly.FullName);
            checkedImage.Source = $"resource://Peldavik.Xamarin.UIControls.Images.tick.svg?assembly={assemblyName}";
            nullImage.Source = $"resource://Peldavik.Xamarin.UIControls.Images.delete.svg?assembly={assemblyName}";
        }

        /// <summary>
        /// Changing this property (to either value) sets ControlHeaderEnabled to false in
        /// OnPropertyChanged, so the header must be enabled after this is set if both are wanted.
        /// </summary>
        public static readonly BindableProperty ControlSingleSelectionEnabledProperty = BindableProperty.Create(
            propertyName: nameof(ControlSingleSelectionEnabled),
            returnType: typeof(bool),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: default(bool),
            defaultBindingMode: BindingMode.OneWay);

        public bool ControlSingleSelectionEnabled
        {
            get => (bool)GetValue(ControlSingleSelectionEnabledProperty);
            set => SetValue(ControlSingleSelectionEnabledProperty, value);
        }

        public static readonly BindableProperty ControlHeaderEnabledProperty = BindableProperty.Create(
            propertyName: nameof(ControlHeaderEnabled),
            returnType: typeof(bool),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: default(bool),
            defaultBindingMode: BindingMode.OneWay);

        public bool ControlHeaderEnabled
        {
            get => (bool)GetValue(ControlHeaderEnabledProperty);
            set => SetValue(ControlHeaderEnabledProperty, value);
        }

        public static readonly BindableProperty ControlHeaderTextProperty = BindableProperty.Create(
            propertyName: nameof(ControlHeaderText),
            returnType: typeof(string),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay);

        public string ControlHeaderText
        {
            get => (string)GetValue(ControlHeaderTextProperty);
            set => SetValue(ControlHeaderTextProperty, value);
        }

        /// <summary>
        /// Tri-state header value: true when all items are checked, null when mixed, false when
        /// none are. The default is a boxed false, so the header starts as unchecked. Two-way, so a
        /// bound view model sees the summary that RefreshChildUIForState computes.
        /// </summary>
        public static readonly BindableProperty ControlHeaderItemIsCheckedProperty = BindableProperty.Create(
            propertyName: nameof(ControlHeaderItemIsChecked),
            returnType: typeof(bool?),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: default(bool),
            defaultBindingMode: BindingMode.TwoWay);

        public bool? ControlHeaderItemIsChecked
        {
            get => (bool?)GetValue(ControlHeaderItemIsCheckedProperty);
            set => SetValue(ControlHeaderItemIsCheckedProperty, value);
        }

        public static readonly BindableProperty ControlSelectedTextColorProperty = BindableProperty.Create(
            propertyName: nameof(ControlSelectedTextColor),
            returnType: typeof(Color),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: Color.Black,
            defaultBindingMode: BindingMode.OneWay);

        public Color ControlSelectedTextColor
        {
            get => (Color)GetValue(ControlSelectedTextColorProperty);
            set => SetValue(ControlSelectedTextColorProperty, value);
        }

        public static readonly BindableProperty ControlTickColorProperty = BindableProperty.Create(
            propertyName: nameof(ControlTickColor),
            returnType: typeof(Color),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: Color.Black,
            defaultBindingMode: BindingMode.OneWay);

        public Color ControlTickColor
        {
            get => (Color)GetValue(ControlTickColorProperty);
            set => SetValue(ControlTickColorProperty, value);
        }

        public static readonly BindableProperty ControlItemCornerRadiusProperty = BindableProperty.Create(
            propertyName: nameof(ControlItemCornerRadius),
            returnType: typeof(double),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: 0.0,
            defaultBindingMode: BindingMode.OneWay);

        public double ControlItemCornerRadius
        {
            get => (double)GetValue(ControlItemCornerRadiusProperty);
            set => SetValue(ControlItemCornerRadiusProperty, value);
        }

        public static readonly BindableProperty ControlItemBorderColorProperty = BindableProperty.Create(
            propertyName: nameof(ControlItemBorderColor),
            returnType: typeof(Color),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: Color.Black,
            defaultBindingMode: BindingMode.OneWay);

        public Color ControlItemBorderColor
        {
            get => (Color)GetValue(ControlItemBorderColorProperty);
            set => SetValue(ControlItemBorderColorProperty, value);
        }

        public static readonly BindableProperty ControlItemBackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(ControlItemBackgroundColor),
            returnType: typeof(Color),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: Color.Black,
            defaultBindingMode: BindingMode.OneWay);

        public Color ControlItemBackgroundColor
        {
            get => (Color)GetValue(ControlItemBackgroundColorProperty);
            set => SetValue(ControlItemBackgroundColorProperty, value);
        }

        /// <summary>
        /// Height and width default to 30 and are copied into each item view only when
        /// ControlItemsSource is assigned.
        /// </summary>
        public static readonly BindableProperty ControlItemHeightProperty = BindableProperty.Create(
            propertyName: nameof(ControlItemHeight),
            returnType: typeof(double),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: 30.0,
            defaultBindingMode: BindingMode.TwoWay);

        public double ControlItemHeight
        {
            get => (double)GetValue(ControlItemHeightProperty);
            set => SetValue(ControlItemHeightProperty, value);
        }

        public static readonly BindableProperty ControlItemWidthProperty = BindableProperty.Create(
            propertyName: nameof(ControlItemWidth),
            returnType: typeof(double),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: 30.0,
            defaultBindingMode: BindingMode.TwoWay);

        public double ControlItemWidth
        {
            get => (double)GetValue(ControlItemWidthProperty);
            set => SetValue(ControlItemWidthProperty, value);
        }

        /// <summary>
        /// Defaults to null. Only assigning a non-empty collection builds item views. Adding items
        /// to the collection afterwards raises no property change here, so no views are created for
        /// them.
        /// </summary>
        public static readonly BindableProperty ControlItemsSourceProperty = BindableProperty.Create(
           propertyName: nameof(ControlItemsSource),
           returnType: typeof(ObservableCollection<CheckBoxItem>),
           declaringType: typeof(PeldavikCheckBox),
           defaultValue: default(ObservableCollection<CheckBoxItem>),
           defaultBindingMode: BindingMode.TwoWay);

        public ObservableCollection<CheckBoxItem> ControlItemsSource
        {
            get => (ObservableCollection<CheckBoxItem>)GetValue(ControlItemsSourceProperty);
            set => SetValue(ControlItemsSourceProperty, value);
        }

        public static readonly BindableProperty ControlTextHorizontalOptionsProperty = BindableProperty.Create(
            propertyName: nameof(ControlTextHorizontalOptions),
            returnType: typeof(LayoutOptions),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: LayoutOptions.Start,
            defaultBindingMode: BindingMode.OneWay);

        public LayoutOptions ControlTextHorizontalOptions
        {
            get => (LayoutOptions)GetValue(ControlTextHorizontalOptionsProperty);
            set => SetValue(ControlTextHorizontalOptionsProperty, value);
        }

        public static readonly BindableProperty ControlTextFontSizeProperty = BindableProperty.Create(
            propertyName: nameof(ControlTextFontSize),
            returnType: typeof(double),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: 20.0,
            defaultBindingMode: BindingMode.OneWay);

        public double ControlTextFontSize
        {
            get => (double)GetValue(ControlTextFontSizeProperty);
            set => SetValue(ControlTextFontSizeProperty, value);
        }

        public static readonly BindableProperty ControlTextFontAttributesProperty = BindableProperty.Create(
            propertyName: nameof(ControlTextFontAttributes),
            returnType: typeof(FontAttributes),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: default(FontAttributes),
            defaultBindingMode: BindingMode.OneWay);

        public FontAttributes ControlTextFontAttributes
        {
            get => (FontAttributes)GetValue(ControlTextFontAttributesProperty);
            set => SetValue(ControlTextFontAttributesProperty, value);
        }

        public static readonly BindableProperty ControlTextFontFamilyProperty = BindableProperty.Create(
            propertyName: nameof(ControlTextFontFamily),
            returnType: typeof(string),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay);

        public string ControlTextFontFamily
        {
            get => (string)GetValue(ControlTextFontFamilyProperty);
            set => SetValue(ControlTextFontFamilyProperty, value);
        }

        public static readonly BindableProperty ControlTextColorProperty = BindableProperty.Create(
            propertyName: nameof(ControlTextColor),
            returnType: typeof(Color),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: Color.Black,
            defaultBindingMode: BindingMode.OneWay);

        public Color ControlTextColor
        {
            get => (Color)GetValue(ControlTextColorProperty);
            set => SetValue(ControlTextColorProperty, value);
        }

        public static readonly BindableProperty ControlSeparatorVisibleProperty = BindableProperty.Create(
            propertyName: nameof(ControlSeparatorVisible),
            returnType: typeof(bool),
            declaringType: typeof(PeldavikCheckBox),
            defaultValue: default(bool),
            defaultBindingMode: BindingMode.OneWay);

        public bool ControlSeparatorVisible
        {
            get => (bool)GetValue(ControlSeparatorVisibleProperty);
            set => SetValue(ControlSeparatorVisibleProperty, value);
        }

        /// <summary>
        /// Only four property names get special handling. Every other styling property is read only
        /// when item views are built, so changes after ControlItemsSource is set do not reach
        /// existing views.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(ControlHeaderText) && ControlHeaderText != null)
            {
                // Need to remove whitespaces from AutomationIds
                nullImageFrame.AutomationId = RemoveWhiteSpaces("ParentNull" + ControlHeaderText);
                // Example: ControlHeaderText "My List" gives the AutomationIds ParentNullMyList,
                // ParentCheckedMyList and ParentUncheckedMyList.
                checkedImageFrame.AutomationId = RemoveWhiteSpaces("ParentChecked" + ControlHeaderText);
                uncheckedFrame.AutomationId = RemoveWhiteSpaces("ParentUnchecked" + ControlHeaderText);
            }
            else if (propertyName == nameof(ControlItemsSource) && ControlItemsSource != null && ControlItemsSource.Any())
            {
                // Each view copies the current styling values once, and the control subscribes to
                // its StateChanged so item toggles drive header and single-selection logic.
                foreach (CheckBoxItem item in ControlItemsSource)
                {
                    PELDAVIKCheckBoxPartialView view = new PELDAVIKCheckBoxPartialView
                    {
                        Text = item.Text,
                        CheckBoxColor = ControlItemBorderColor,
                        CheckBoxWidth = ControlItemWidth,
                        CheckBoxHeight = ControlItemHeight,
                        CheckBoxCornerRadius = ControlItemCornerRadius,
                        SelectedTextColor = ControlSelectedTextColor,
                        CheckBoxBackgroundColor = ControlItemBackgroundColor,
                        TextColor = ControlTextColor,
                        TextFontAttributes = ControlTextFontAttributes,
                        TextFontFamily = ControlTextFontFamily,
                        TextFontSize = ControlTextFontSize,
                        TickColor = ControlTickColor
                    };

                    view.StateChanged += PeldavikCheckBox_StateChanged;
                    _views.Add(view);
                }

                // Binding is done in a second pass, by index, so each view's IsChecked stays in
                // sync both ways with the CheckBoxItem at the same position.
                for (int i = 0; i < ControlItemsSource.Count; i++)
                {
                    _views[i].SetBinding(PELDAVIKCheckBoxPartialView.IsCheckedProperty, new Binding(nameof(CheckBoxItem.IsChecked), BindingMode.TwoWay, source: ControlItemsSource[i]));
                    checkBoxList.Children.Add(_views[i]);
                    // Recomputes the header after each view is added, so the header already
                    // matches the items' initial IsChecked values once the loop ends.
                    RefreshChildUIForState();
                }
            }
            else if (propertyName == nameof(ControlTickColor))
            {
                // The color string #FFFFFF is mapped to the hex form of ControlTickColor. Both the
                // tick and the null-state images get the same map.
                Dictionary<string, string> replacementMap = new Dictionary<string, string>();
                replacementMap.Add("#FFFFFF", ColorHelper.GetHexString(ControlTickColor));
                checkedImage.ReplaceStringMap = replacementMap;
                nullImage.ReplaceStringMap = replacementMap;
            }
            else if (propertyName == nameof(ControlSingleSelectionEnabled))
            {
                // Single selection and the select-all header are kept apart: any change to
                // ControlSingleSelectionEnabled turns the header off.
                ControlHeaderEnabled = false;
            }
        }

        /// <summary>
        /// Filters out every char that char.IsWhiteSpace accepts, including tabs and newlines, not
        /// just spaces.
        /// </summary>
        private string RemoveWhiteSpaces(string text)
        {
            return new string(text.Where(s => !char.IsWhiteSpace(s)).ToArray());
        }

        /// <summary>
        /// Shows exactly one of the three header frames and writes the matching value to
        /// ControlHeaderItemIsChecked. Example: items [true, false, false] fail All, match Any
        /// true, so the null frame shows and the header becomes null.
        /// </summary>
        private void RefreshChildUIForState()
        {
            // An empty collection satisfies All, so it shows as checked. A null collection makes
            // both null-conditional checks false and falls to unchecked.
            if (ControlItemsSource?.All(v => v.IsChecked == true) == true)
            {
                checkedImageFrame.IsVisible = true;
                nullImageFrame.IsVisible = false;
                uncheckedFrame.IsVisible = false;

                ControlHeaderItemIsChecked = true;
            }
            else if (ControlItemsSource?.Any(item => item.IsChecked == true) == true || ControlItemsSource?.Any(item => item.IsChecked == null) == true)
            {
                nullImageFrame.IsVisible = true;
                checkedImageFrame.IsVisible = false;
                uncheckedFrame.IsVisible = false;

                ControlHeaderItemIsChecked = null;
            }
            else
            {
                ControlHeaderItemIsChecked = false;
                checkedImageFrame.IsVisible = false;
                nullImageFrame.IsVisible = false;
                uncheckedFrame.IsVisible = true;
            }
        }

        /// <summary>
        /// Handles StateChanged from every item view. The header summary is refreshed only when the
        /// header is enabled.
        /// </summary>
        private void PeldavikCheckBox_StateChanged(object sender, bool? e)
        {
            if (ControlHeaderEnabled)
            {
                // Set header check box UI against child UI
                RefreshChildUIForState();
            }

            if (ControlSingleSelectionEnabled)
            {
                // The selected item is found by comparing sender as a string to CheckBoxItem.Text.
                // With duplicate texts, FirstOrDefault picks the first match.
                string selectedItemText = sender as string;
                // The Select lambda sets every item's IsChecked to false. ToList forces the lazy
                // query to run so those assignments happen before the chosen item is checked.
                ControlItemsSource.Select(c => { c.IsChecked = false; return c; }).ToList();
                ControlItemsSource.FirstOrDefault(c => c.Text == selectedItemText).IsChecked = true;
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            RefreshParentUIForState();
        }

        /// <summary>
        /// Flips the header: unchecked becomes checked and checks all items; checked or mixed
        /// becomes unchecked and unchecks all items. Item changes reach the views through their
        /// two-way bindings.
        /// </summary>
        private void RefreshParentUIForState()
        {
            if (ControlHeaderItemIsChecked == false)
            {
                // The header value is set before the null check. With no items, the value still
                // flips but the frames are left as they were.
                ControlHeaderItemIsChecked = true;

                if (ControlItemsSource == null)
                {
                    return;
                }

                foreach (var item in ControlItemsSource)
                {
                    item.IsChecked = true;
                }

                // Only the frames named here are changed. Any other frame changes come from
                // RefreshChildUIForState if item updates raise StateChanged while the header is
                // enabled.
                nullImageFrame.IsVisible = false;
                checkedImageFrame.IsVisible = true;
            }
            else if (ControlHeaderItemIsChecked is null || ControlHeaderItemIsChecked == true)
            {
                ControlHeaderItemIsChecked = false;

                if (ControlItemsSource == null)
                {
                    return;
                }

                foreach (var item in ControlItemsSource)
                {
                    item.IsChecked = false;
                }

                nullImageFrame.IsVisible = false;
                uncheckedFrame.IsVisible = true;
            }
        }
    }
}
