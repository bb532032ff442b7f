/*
 * Picks one of three configured data templates for list items, based only on the hosting list's
 * TemplateType, so every item in a list gets the same template.
 */
using LorleVo.Enums;
using Xamarin.Forms;

namespace LorleVo.Components.ListViewControl
{
    public class ListDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CardTemplate { get; set; }
        public DataTemplate MaterialTemplate { get; set; }
        public DataTemplate BusinessCardTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The container must be a ListViewComponent, or the cast yields null and this line
            // throws.
            switch ((container as ListViewComponent).TemplateType)
            {
                case ListTemplateType.Card:
                    return CardTemplate;
                case ListTemplateType.BusinessCard:
                    return BusinessCardTemplate;
                // Material and any other TemplateType value fall back to MaterialTemplate.
                case ListTemplateType.Material:
                default:
                    return MaterialTemplate;
            }
        }
    }
}
