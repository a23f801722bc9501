using System;
using System.Threading.Tasks;
using DorsaRio.DTO.Base;

namespace DorsaRio.Service.Abstract
{
    /// <summary>
    /// Http client service
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    public interface IHttpClientService<T, R> : IDisposable
          where T : class, new()
          where R : class, new()
    {
        /// <summary>
        /// Get method
        /// </summary>
        /// <param name="request"></param>
        /// <returns><see cref="IResponseDTO{R}"/></returns>
        Task<IResponseDTO<R>> Get(IRequestDTO<T> request);

        /// <summary>
        /// Post method
        /// </summary>
        /// <param name="request"></param>
        /// <returns><see cref="IResponseDTO{R}"/></returns>
        Task<IResponseDTO<R>> Post(IRequestDTO<T> request);
    }
}
