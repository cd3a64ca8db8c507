// Stand-in of the Unity engine: the asset types (TextAsset, Texture, Texture2D, AudioClip, AnimationClip, RuntimeAnimatorController, Material, Shader); art is blank.
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader here, made on first request and then cached under that name,
		/// unlike Unity, which returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s))
				shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		Material() { }

		public Material(Shader shader) { this.shader = shader; name = string.Empty; }

		public Shader shader { get; set; }

		public Color color { get; set; } = Color.white;

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			textures = new Dictionary<string, Texture>(mat.textures);
			color = mat.color;
		}
	}
}
