// Stand-in for the Unity 4 engine (UnityEngine): textures. Plain pixel arrays, nothing is uploaded or drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) { m_pixels[y * width + x] = color; }
		public void Apply(bool updateMipmaps) { }
	}

	public class RenderTexture : Texture
	{
	}

	// The renderer's copy of one texture into another: nothing is drawn here.
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest)
		{
		}
	}
}
