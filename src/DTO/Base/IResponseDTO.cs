using System.Net;
using Newtonsoft.Json;

namespace DorsaRio.DTO.Base
{
    /// <summary>
    /// A reply from the controller: its status and the result of type R read from its body.
    /// </summary>
    public class IResponseDTO<R>
    {
        public string Message { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public R Result { get; set; }

        /// <summary>
        /// True for a 2xx status.
        /// </summary>
        public bool IsSuccess => (int)StatusCode >= 200 && (int)StatusCode < 300;

        /// <summary>
        /// The result as JSON text, for log lines.
        /// </summary>
        public string ResultString => JsonConvert.SerializeObject(Result);
    }
}
