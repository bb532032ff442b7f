/*
 * Defines a list cell for auto-complete suggestions that exposes five bindable styling values:
 * background, primary text and secondary text colors, plus primary and secondary font sizes. The
 * constructor builds the cell from its paired XAML, compiled at build time because of the
 * attribute. Each value is stored through the Xamarin.Forms bindable-property system, so it can be
 * set directly, by binding or by style.
 */
namespace Peldavik.Xamarin.UIControls.Helpers {
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute (global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class AutoCompleteViewCell : global::Xamarin.Forms.ViewCell {
		/// <summary>
		/// InitializeComponent must run first, because it creates the cell's view content before
		/// any property can be shown.
		/// </summary>
		public AutoCompleteViewCell ()
		{
			this.InitializeComponent ();
		}

		/// <summary>
		/// Registers the background color under its property name; the default Color.Default keeps
		/// the platform's own color until a value is assigned.
		/// </summary>
		public static readonly global::Xamarin.Forms.BindableProperty SuggestionsListCellBackgroundColorProperty = global::Xamarin.Forms.BindableProperty.Create (propertyName: "SuggestionsListCellBackgroundColor", returnType: typeof (global::Xamarin.Forms.Color), declaringType: typeof (global::Peldavik.Xamarin.UIControls.Helpers.AutoCompleteViewCell), defaultValue: global::Xamarin.Forms.Color.Default);

		/// <summary>
		/// GetValue and SetValue route through the bindable store, so bindings and change
		/// notification see every assignment; the cast matches the registered return type.
		/// </summary>
		public global::Xamarin.Forms.Color SuggestionsListCellBackgroundColor {
			get {
				return (global::Xamarin.Forms.Color)GetValue (SuggestionsListCellBackgroundColorProperty);
			}
			set {
				SetValue (SuggestionsListCellBackgroundColorProperty, value);
			}
		}

		/// <summary>
		/// Same pattern as the background color, with the same Color.Default fallback.
		/// </summary>
		public static readonly global::Xamarin.Forms.BindableProperty SuggestionsListCellPrimaryTextColorProperty = global::Xamarin.Forms.BindableProperty.Create (propertyName: "SuggestionsListCellPrimaryTextColor", returnType: typeof (global::Xamarin.Forms.Color), declaringType: typeof (global::Peldavik.Xamarin.UIControls.Helpers.AutoCompleteViewCell), defaultValue: global::Xamarin.Forms.Color.Default);

		public global::Xamarin.Forms.Color SuggestionsListCellPrimaryTextColor {
			get {
				return (global::Xamarin.Forms.Color)GetValue (SuggestionsListCellPrimaryTextColorProperty);
			}
			set {
				SetValue (SuggestionsListCellPrimaryTextColorProperty, value);
			}
		}

		public static readonly global::Xamarin.Forms.BindableProperty SuggestionsListCellSecondaryTextColorProperty = global::Xamarin.Forms.BindableProperty.Create (propertyName: "SuggestionsListCellSecondaryTextColor", returnType: typeof (global::Xamarin.Forms.Color), declaringType: typeof (global::Peldavik.Xamarin.UIControls.Helpers.AutoCompleteViewCell), defaultValue: global::Xamarin.Forms.Color.Default);

		public global::Xamarin.Forms.Color SuggestionsListCellSecondaryTextColor {
			get {
				return (global::Xamarin.Forms.Color)GetValue (SuggestionsListCellSecondaryTextColorProperty);
			}
			set {
				SetValue (SuggestionsListCellSecondaryTextColorProperty, value);
			}
		}

		/// <summary>
		/// The default is written as a double because BindableProperty.Create rejects a default
		/// whose type does not match returnType. An int 16 would fail when the type is first
		/// loaded.
		/// </summary>
		public static readonly global::Xamarin.Forms.BindableProperty SuggestionListPrimaryLabelFontSizeProperty = global::Xamarin.Forms.BindableProperty.Create (propertyName: "SuggestionListPrimaryLabelFontSize", returnType: typeof (double), declaringType: typeof (global::Peldavik.Xamarin.UIControls.Helpers.AutoCompleteViewCell), defaultValue: (double)16d);

		public double SuggestionListPrimaryLabelFontSize {
			get {
				return (double)GetValue (SuggestionListPrimaryLabelFontSizeProperty);
			}
			set {
				SetValue (SuggestionListPrimaryLabelFontSizeProperty, value);
			}
		}

		/// <summary>
		/// Defaults to 12, so the secondary line starts smaller than the primary line's 16.
		/// </summary>
		public static readonly global::Xamarin.Forms.BindableProperty SuggestionListSecondaryLabelFontSizeProperty = global::Xamarin.Forms.BindableProperty.Create (propertyName: "SuggestionListSecondaryLabelFontSize", returnType: typeof (double), declaringType: typeof (global::Peldavik.Xamarin.UIControls.Helpers.AutoCompleteViewCell), defaultValue: (double)12d);

		public double SuggestionListSecondaryLabelFontSize {
			get {
				return (double)GetValue (SuggestionListSecondaryLabelFontSizeProperty);
			}
			set {
				SetValue (SuggestionListSecondaryLabelFontSizeProperty, value);
			}
		}
	}
}
