/*
 * Declares shared contracts for the Spine runtime. It holds a delegate and interface through which
 * a skeleton animation exposes bone-update events and its Skeleton, loader interfaces for
 * attachments and textures, a timeline interface, and enums for attachment kinds, blend modes,
 * texture formats, filtering and wrapping.
 */
using System;

public delegate void UpdateBonesDelegate (SkeletonRenderer skeletonRenderer);

public interface ISkeletonAnimation {
	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;

	void LateUpdate();
	Spine.Skeleton Skeleton { get; }
}

namespace Spine {
	public interface AttachmentLoader {
		RegionAttachment NewRegionAttachment (Skin skin, String name, String path);
		MeshAttachment NewMeshAttachment (Skin skin, String name, String path);
		SkinnedMeshAttachment NewSkinnedMeshAttachment (Skin skin, String name, String path);
		/// <summary>
		/// Unlike the other three factories, bounding boxes take no path.
		/// </summary>
		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, String name);
	}

	public enum AttachmentType {
		region, boundingbox, mesh, skinnedmesh
	}

	public enum BlendMode {
		normal, additive, multiply, screen
	}

	public enum Format {
		Alpha, Intensity, LuminanceAlpha, RGB565, RGBA4444, RGB888, RGBA8888
	}

	public enum TextureFilter {
		Nearest, Linear, MipMap, MipMapNearestNearest, MipMapLinearNearest, MipMapNearestLinear, MipMapLinearLinear
	}

	public interface TextureLoader {
		void Load (AtlasPage page, String path);
		void Unload (Object texture);
	}

	public enum TextureWrap {
		MirroredRepeat, ClampToEdge, Repeat
	}

	public interface Timeline {
		/// <summary>
		/// Events found while the timeline is applied are added to the supplied list. The alpha
		/// value weights how strongly the timeline is applied.
		/// </summary>
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
	}
}
