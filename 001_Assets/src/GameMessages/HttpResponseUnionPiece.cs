/*
 * Reply to HttpRequestUnionPiece; it adds nothing beyond HttpResponseBase.
 */
namespace GameMessages
{
	public class HttpResponseUnionPiece : HttpResponseBase
	{
	}
}
