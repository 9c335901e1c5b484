/*
 * Generic envelope pairing a message with paging of type P and data of type T.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class Root<T, P>
    {
        public string message { get; set; }

        public P page { get; set; }

        public T data { get; set; }
    }
}
