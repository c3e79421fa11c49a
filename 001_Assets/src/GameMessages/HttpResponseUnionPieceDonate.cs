/*
 * Answers HttpRequestUnionPieceDonate and declares no fields of its own.
 */
namespace GameMessages
{
	public class HttpResponseUnionPieceDonate : HttpResponseBase
	{
	}
}
