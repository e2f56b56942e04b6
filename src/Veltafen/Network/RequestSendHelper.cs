/*
 * Empty type with only a parameterless constructor and no other members.
 */
using LitJson;
using Veltafen.Network;

namespace Veltafen.Network
{
    public class RequestSendHelper
    {
	public RequestSendHelper()
	{
	}
    }
}
