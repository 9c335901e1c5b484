/*
 * Carries one order id with a success flag and status message.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class OrderStatusUpdateRequest
    {
        public int order { get; set; }
        public bool status { get; set; }
        public string status_message { get; set; }
    }
}
