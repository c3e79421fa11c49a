/*
 * Response paired with HttpRequestChildProtected; it adds no fields to HttpResponseBase.
 */
namespace GameMessages
{
	public class HttpResponseChildProtected : HttpResponseBase
	{
	}
}
