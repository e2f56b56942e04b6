/*
 * Holds an avatar id and two texture paths. Each getter calls Utils.LoadTexture only while its
 * cached field is null, so the first call does the load and later calls reuse the field. A load
 * that leaves the field null is tried again on the next call.
 */
namespace Veltafen.DataResources
{
	public class AvaData
	{
		private int id;
		private string texturePath;
		private string giftTexturePath;
		private UnityEngine.Texture2D tex;
		private UnityEngine.Texture2D giftTex;
		
		public AvaData(int id, string texturePath,string giftTexPath)
		{
			this.id = id;
			this.texturePath = texturePath;
			this.giftTexturePath= giftTexPath;
		}
		public int GetId()
		{
			return this.id;
		}
		
		public UnityEngine.Texture2D GetTexture()
		{
			if(tex==null)
			{
				Utils.LoadTexture(ref tex, texturePath);
			}
			return this.tex;
		}
		public UnityEngine.Texture2D GetGiftTexture()
		{
			if(giftTex==null)
			{
				Utils.LoadTexture(ref giftTex, giftTexturePath);
			}
			return giftTex;
		}
	}
}
