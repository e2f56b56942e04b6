/*
 * Looks up avatar textures by id with a linear scan of the list passed to the constructor. The
 * first matching AvaData supplies its texture. An id with no match gets TexturesHolder's
 * transparent texture, never null.
 */
using System.Collections.Generic;
namespace Veltafen.DataResources
{
	public class AvaResourceManager
	{
		private List<AvaData> avatars;
		
		public AvaResourceManager(List<AvaData> avas)
		{
			this.avatars = avas;
		}
		
		public UnityEngine.Texture2D GetTexture(int id)
		{
			foreach(AvaData ava in avatars)
			{
				if(ava.GetId()==id)
				{
					return ava.GetTexture();
				}
			}
			return TexturesHolder.GetTransparentTexture();
		}
		public UnityEngine.Texture2D GetGiftTexture(int id)
		{
			foreach(AvaData ava in avatars)
			{
				if(ava.GetId()==id)
				{
					return ava.GetGiftTexture();
				}
			}
			return TexturesHolder.GetTransparentTexture();
		}
	}
}
