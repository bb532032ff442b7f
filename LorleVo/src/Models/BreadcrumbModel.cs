/*
 * Holds one breadcrumb step; its Title becomes that step's label text.
 */
namespace LorleVo.Models
{
    public class BreadcrumbModel
    {
        public string Title { get; set; }
    }
}
