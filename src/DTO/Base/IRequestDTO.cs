namespace DorsaRio.DTO.Base
{
    /// <summary>
    /// A request to the controller: where it goes and the body of type T that it carries.
    /// </summary>
    public class IRequestDTO<T>
    {
        public string Endpoint { get; set; }

        public string Version { get; set; }

        public string ContentType { get; set; }

        public T Body { get; set; }

        /// <summary>
        /// The request's path for the client's BaseAddress, e.g. "/irapi/" and "login" give "/irapi/login".
        /// </summary>
        public string CombinedEndpoint => Version + Endpoint;
    }
}
