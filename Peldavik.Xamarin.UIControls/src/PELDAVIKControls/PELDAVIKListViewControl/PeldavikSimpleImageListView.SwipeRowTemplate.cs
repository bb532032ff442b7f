/*
 * Builds each row of the image list in code: a SideActionBarCell holding a frame around a two-row,
 * two-column grid with a circular corner image, a header label and a description label. Styles
 * come from FindResource, which searches the parentValues elements in order before application
 * resources. Row height, margin, padding and background bind to properties of the element named
 * "this", and width to "simpleListView". A second DataTemplate, loaded by ContextTemplateLoader,
 * becomes the cell's context template and receives this cell ahead of the current parentValues.
 */
using System.Linq;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
	public partial class PeldavikSimpleImageListView : Peldavik.Xamarin.UIControls.ContentViewBase.BaseControlContentView
	{
		private sealed partial class CellTemplateLoader
		{
			internal object LoadDataTemplate ()
			{
				var actionBarCell = new SideActionBarCell ();
				// Each call makes a fresh name scope on its own cell, so the names registered
				// below resolve per row and repeated rows never clash.
				var nameScope = new global::Xamarin.Forms.Internals.NameScope ();
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (actionBarCell, nameScope);
				var svgCachedImage_ImageCorner = new SvgCachedImage ();
				var label_Header = new Label ();
				var label_Description = new Label ();
				((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName ("imageCorner", svgCachedImage_ImageCorner);
				// A StyleId already present is kept; only a null one takes the registered name.
				if (svgCachedImage_ImageCorner.StyleId == null) {
					svgCachedImage_ImageCorner.StyleId = "imageCorner";
				}
				((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName ("HeaderLabel", label_Header);
				if (label_Header.StyleId == null) {
					label_Header.StyleId = "HeaderLabel";
				}
				((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName ("DescriptionLabel", label_Description);
				if (label_Description.StyleId == null) {
					label_Description.StyleId = "DescriptionLabel";
				}
				var stackLayout_Wrap = new StackLayout {
					Margin = new Thickness (0, 0, 0, 0),
					BackgroundColor = Color.Transparent,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Orientation = StackOrientation.Vertical,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				// Width follows the list view's Width, so the row stretches to the list rather
				// than to its content.
				stackLayout_Wrap.SetBinding (VisualElement.WidthRequestProperty, new Binding ("Width", source: root.FindByName ("simpleListView")));
				var stackLayout_Border = new StackLayout {
					Margin = new Thickness (0),
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				var frame_Border = new Frame ();
				frame_Border.Style = (Style)FindResource ("FrameStyle");
				frame_Border.SetBinding (VisualElement.HeightRequestProperty, new Binding ("ControlRowHeight", source: root.FindByName ("this")));
				var grid_Wrap = new Grid { ColumnSpacing = 5 };
				grid_Wrap.SetBinding (View.MarginProperty, new Binding ("ControlItemMargin", source: root.FindByName ("this")));
				grid_Wrap.SetBinding (global::Xamarin.Forms.Layout.PaddingProperty, new Binding ("ControlItemPadding", source: root.FindByName ("this")));
				grid_Wrap.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("ControlItemBackgroundColor", source: root.FindByName ("this")));
				// Row 0 sizes to the header and row 1 takes the rest for the description; column 0
				// sizes to the image and column 1 takes the remaining width for both labels.
				var rowdefinition_Control = new RowDefinition { Height = GridLength.Auto };
				grid_Wrap.RowDefinitions.Add (rowdefinition_Control);
				var rowdefinition_Label = new RowDefinition { Height = GridLength.Star };
				grid_Wrap.RowDefinitions.Add (rowdefinition_Label);
				var columnDefination_image = new ColumnDefinition { Width = GridLength.Auto };
				grid_Wrap.ColumnDefinitions.Add (columnDefination_image);
				var columnDefination_label = new ColumnDefinition { Width = GridLength.Star };
				grid_Wrap.ColumnDefinitions.Add (columnDefination_label);
				// With no row or column set, the image sits at row 0, column 0 and spans both
				// rows.
				svgCachedImage_ImageCorner.SetValue (Grid.RowSpanProperty, 2);
				svgCachedImage_ImageCorner.Style = (Style)FindResource ("CornerImageStyle");
				var circletransformation_image = new CircleTransformation ();
				// The circle transformation crops the loaded image to a circle before display.
				svgCachedImage_ImageCorner.Transformations.Add (circletransformation_image);
				grid_Wrap.Children.Add (svgCachedImage_ImageCorner);
				label_Header.SetValue (Grid.ColumnProperty, 1);
				label_Header.Style = (Style)FindResource ("HeaderLabelStyle");
				grid_Wrap.Children.Add (label_Header);
				label_Description.SetValue (Grid.RowProperty, 1);
				label_Description.SetValue (Grid.ColumnProperty, 1);
				label_Description.Style = (Style)FindResource ("DescriptionLabelStyle");
				grid_Wrap.Children.Add (label_Description);
				frame_Border.Content = grid_Wrap;
				stackLayout_Border.Children.Add (frame_Border);
				stackLayout_Wrap.Children.Add (stackLayout_Border);
				actionBarCell.SetValue (BaseActionViewCell.ContentProperty, stackLayout_Wrap);
				var datatemplate_Context = new DataTemplate ();
				var contextTemplateLoader = new ContextTemplateLoader ();
				// The new template and cell are placed before this loader's parentValues, so
				// resource lookups in the context template check the closest elements first.
				contextTemplateLoader.parentValues = new object [] { datatemplate_Context, actionBarCell }.Concat (parentValues).ToArray ();
				contextTemplateLoader.root = root;
				((global::Xamarin.Forms.Internals.IDataTemplate)datatemplate_Context).LoadTemplate = contextTemplateLoader.LoadDataTemplate;
				actionBarCell.SetValue (BaseActionViewCell.ContextTemplateProperty, datatemplate_Context);
				return actionBarCell;
			}

			/// <summary>
			/// Returns the first match, searching parentValues from first to last and then
			/// application resources, or null if no source has the key. A null result gives a null
			/// Style, while a value that is not a Style fails the cast at the caller.
			/// </summary>
			private object FindResource (string key)
			{
				foreach (var element in parentValues.OfType<VisualElement> ()) {
					if (element.Resources != null && element.Resources.TryGetValue (key, out var value))
						return value;
				}
				// Application.Current may be null, so the application lookup is skipped in that
				// case.
				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue (key, out var applicationValue))
					return applicationValue;
				return null;
			}
		}
	}
}
