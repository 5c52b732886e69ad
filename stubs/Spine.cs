// Stand-ins for the Spine runtime's types that src/Spine/Spine.cs names, empty: in Unity the Spine runtime brings
// them, and nothing in the game calls them.

/// <summary>
/// Stand-in for the Spine runtime's skeleton renderer.
/// </summary>
public class SkeletonRenderer
{
}

namespace Spine
{
	/// <summary>
	/// Stand-in for the Spine runtime's skeleton.
	/// </summary>
	public class Skeleton
	{
	}

	/// <summary>
	/// Stand-in for the Spine runtime's skin.
	/// </summary>
	public class Skin
	{
	}

	/// <summary>
	/// Stand-in for the Spine runtime's region attachment.
	/// </summary>
	public class RegionAttachment
	{
	}

	/// <summary>
	/// Stand-in for the Spine runtime's mesh attachment.
	/// </summary>
	public class MeshAttachment
	{
	}

	/// <summary>
	/// Stand-in for the Spine runtime's skinned mesh attachment.
	/// </summary>
	public class SkinnedMeshAttachment
	{
	}

	/// <summary>
	/// Stand-in for the Spine runtime's bounding box attachment.
	/// </summary>
	public class BoundingBoxAttachment
	{
	}

	/// <summary>
	/// Stand-in for the Spine runtime's atlas page.
	/// </summary>
	public class AtlasPage
	{
	}

	/// <summary>
	/// Stand-in for the Spine runtime's animation event.
	/// </summary>
	public class Event
	{
	}

	/// <summary>
	/// Stand-in for the Spine runtime's list.
	/// </summary>
	public class ExposedList<T>
	{
	}
}
