/*
 * Reports success or failure, with a message, for the record whose id is in Transfer.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class VirmanStatusUpdateRequest
    {
        public int Transfer { get; set; }
        public bool status { get; set; }
        public string status_message { get; set; }
    }
}
