using System.Net.Http;

namespace GardeRel
{
    /// <summary>
    /// Lets each platform build its own HttpClient.
    /// </summary>
    public interface IHttpManager
    {
        /// <summary>
		/// Creates the client needed for HTTP operations
		/// </summary>
		/// <returns>The client.</returns>
		HttpClient createClient (string BaseUrl);
    }
}
