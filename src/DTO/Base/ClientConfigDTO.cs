using System;

namespace DorsaRio.DTO.Base
{
    /// <summary>
    /// Settings for an http client: the controller's address and the timeout in seconds.
    /// </summary>
    public class ClientConfigDTO
    {
        public Uri Address { get; set; }

        public int Timeout { get; set; }
    }
}
