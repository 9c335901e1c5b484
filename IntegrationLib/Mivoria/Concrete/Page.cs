/*
 * Paging info: total count, current page, and next and previous references.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class Page
    {
        public int count { get; set; }
        public int current { get; set; }
        public string next { get; set; }
        public object prev { get; set; }
    }
}
