/*
 * Extends the Xamarin.Forms list view with a bindable TemplateType that, once set to anything
 * other than Custom, replaces ItemTemplate with a selector holding material, card and
 * business-card cell templates. Which template each item gets is left to that selector.
 */
using System.Runtime.CompilerServices;
using LorleVo.Components.BaseComponents;
using LorleVo.Enums;
using Xamarin.Forms;

namespace LorleVo.Components.ListViewControl
{
    public partial class ListViewComponent : ListView, IBaseView
    {
        /// <summary>
        /// Defaults to Custom, so a list that never sets TemplateType keeps whatever ItemTemplate
        /// it is given.
        /// </summary>
        public static readonly BindableProperty TemplateTypeProperty =
             BindableProperty.Create(nameof(TemplateType), typeof(ListTemplateType), typeof(ListViewComponent), ListTemplateType.Custom, BindingMode.TwoWay);
        public ListViewComponent(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Without an explicit strategy, cells are recycled rather than created per item.
        /// </summary>
        public ListViewComponent() : base(ListViewCachingStrategy.RecycleElement)
        {
            InitializeComponent();
        }
        public object Context { get; set; }
        public ListTemplateType TemplateType
        {
            get => (ListTemplateType)GetValue(TemplateTypeProperty);
            set => SetValue(TemplateTypeProperty, value);
        }

        
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The string matches the name TemplateTypeProperty was registered with, so only
            // changes to that property rebuild the templates.
            if(propertyName == "TemplateType")
            {
                // Switching back to Custom does not restore an earlier template; the last selector
                // stays assigned.
                if(TemplateType != ListTemplateType.Custom)
                {
                    var materialTemplate = new DataTemplate(() => new ViewCell()
                    {
                        View = new MaterialViewCell()
                    });
                    var cardTemplate = new DataTemplate(() => new ViewCell()
                    {
                        View = new CardViewCell()
                    });
                    var businessCardTemplate = new DataTemplate(() => new ViewCell()
                    {
                        View = new BusinessCardView()
                    });
                    this.ItemTemplate = new ListDataTemplateSelector()
                    {
                        CardTemplate = cardTemplate,
                        MaterialTemplate = materialTemplate,
                        BusinessCardTemplate = businessCardTemplate
                    };
                }
            }
        }

    }
}
