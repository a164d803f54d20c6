/*
 * Plain holder for a message, its request id and user input.
 */
namespace A
{
    class WebSocketMessage
    {
        public string message { get; set; }
        public string requestId { get; set; }
        public string userInput { get; set; }
    }
}
