/*
 * Reply to a Virman status update: the transfer id and a message.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class VirmanStatusUpdateResponse
    {
        public int transfer { get; set; }
        public string message { get; set; }
    }
}
