/*
 * Reply type for HttpRequestUnionMemberManage; it declares no fields of its own.
 */
namespace GameMessages
{
	public class HttpResponseUnionMemberManage : HttpResponseBase
	{
	}
}
