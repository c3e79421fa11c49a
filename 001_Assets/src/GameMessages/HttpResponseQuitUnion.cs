/*
 * Reply type for HttpRequestQuitUnion; it declares no fields beyond HttpResponseBase.
 */
namespace GameMessages
{
	public class HttpResponseQuitUnion : HttpResponseBase
	{
	}
}
