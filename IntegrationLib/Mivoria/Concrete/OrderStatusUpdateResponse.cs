/*
 * Reply to an order status update: the order id and a message.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class OrderStatusUpdateResponse
    {
        public int order { get; set; }
        public string message { get; set; }
    }
}
