/*
 * Declares texture wrap modes and a loader contract for atlas page textures.
 */
using System;

namespace Spine {
	public enum TextureWrap {
		MirroredRepeat,
		ClampToEdge,
		Repeat
	}

	public interface TextureLoader {
		void Load (AtlasPage page, String path);

		void Unload (Object texture);
	}
}
