/*
 * Four lowercase attachment kinds, region through skinnedmesh, valued 0 to 3.
 */
namespace Spine {
	public enum AttachmentType {
		region, boundingbox, mesh, skinnedmesh
	}
}
