/*
 * Loads a Spine skeleton, atlas and material from Resources under
 * "<module>/Animation/<name>/<name>_<Kind>", gives a SkeletonAnimation its own instantiated copies
 * of them, and reads bone positions for effect mount points. The GameObject overload finds the
 * SkeletonAnimation component and hands off to the component overload. The tower and wall setters
 * fix the module to "Fight". Every mount-position getter calls GetAnimationMountPos with a fixed
 * bone name, some passing a flag that mirrors X.
 */
using UnityEngine;
using Spine;

/// <summary>
/// 2D动画控制类
/// </summary>
public class Animate2DController
{
    /// <summary>
    /// animator动画都用这个设置
    /// </summary>
    /// <param name="moduleName">"Hero" "Camp" "Solider" "Monster"</param>
    public static bool LoadAnimation(GameObject obj, string moduleName, string name)
    {
        // Without a SkeletonAnimation component nothing is loaded and the call reports false.
        SkeletonAnimation skeleAnim = obj.GetComponent<SkeletonAnimation>();
        if (skeleAnim == null)
        {
            return false;
        }
        return LoadAnimation(skeleAnim, moduleName, name);
    }

    public static SkeletonDataAsset GetNewSkeletonData(string moduleName, string name)
    {
        // The Resources asset is cloned, so changes made to the returned copy stay off the shared
        // loaded asset; a missing asset leaves sourceSkeletonData null before it reaches
        // Instantiate.
        SkeletonDataAsset sourceSkeletonData = GetBaseSkeletonData(moduleName, name);
        return Object.Instantiate(sourceSkeletonData) as SkeletonDataAsset;
    }

    public static SkeletonDataAsset GetBaseSkeletonData(string moduleName, string name)
    {
        // Example: moduleName "Hero" and name "Archer" give
        // "Hero/Animation/Archer/Archer_SkeletonData"; a missing or non-SkeletonDataAsset resource
        // yields null through the as cast.
        return Resources.Load(moduleName + "/Animation/" + name + "/" + name + "_SkeletonData") as SkeletonDataAsset;
    }

    public static bool LoadAnimation(SkeletonAnimation skeAnim, string moduleName, string name)
    {
        //加载Material
        Material mat = Resources.Load(moduleName + "/Animation/" + name + "/" + name + "_Material") as Material;

        //加载AtlasAsset
        AtlasAsset atlasAsset = Resources.Load(moduleName + "/Animation/" + name + "/" + name + "_Atlas") as AtlasAsset;

        //加载SkeletonAsset
        SkeletonDataAsset skeletonData = Resources.Load(moduleName + "/Animation/" + name + "/" + name + "_SkeletonData") as SkeletonDataAsset;
        // Fails without changing the SkeletonAnimation if any of the three assets is missing.
        if (!skeletonData || !atlasAsset || !mat)
        {
            return false;
        }
        // All three assets are cloned, so rewiring the atlas and tinting the material below
        // changes only this animation's copies and not the assets other animations load.
        SkeletonDataAsset newSkeletonData = Object.Instantiate(skeletonData) as SkeletonDataAsset;
        AtlasAsset newAtlasAsset = Object.Instantiate(atlasAsset) as AtlasAsset;
        Material newMat = Object.Instantiate(mat) as Material;

        // Links the copies into a chain: skeleton data copy to atlas copy to material copy.
        newSkeletonData.atlasAsset = newAtlasAsset;
        // Only slot 0 is replaced, so the atlas must have at least one material or this indexing
        // throws.
        newAtlasAsset.materials[0] = newMat;
        newAtlasAsset.materials[0].SetColor("_TintColor", Color.white);
        skeAnim.skeletonDataAsset = newSkeletonData;

        // Reset is called after the new data is assigned so the component rebuilds from it.
        skeAnim.Reset();
        return true;
    }

    /// <summary>
    /// 设置箭塔
    /// </summary>
    public static bool SetTower(GameObject obj, string pathName)
    {
        return Animate2DController.LoadAnimation(obj, "Fight", pathName);
    }
    /// <summary>
    /// 城墙
    /// </summary>
    public static bool SetCityWall(GameObject obj, string pathName)
    {
        // ToString on a string returns the same text, so this loads the same way as SetTower.
        return Animate2DController.LoadAnimation(obj, "Fight", pathName.ToString());
    }

    /// <summary>
    /// 得到动画中mount节点位置
    /// </summary>
    public static Vector3 GetAnimationMountPos(SkeletonAnimation anim, string boneName, bool isLeft = false)
    {
        // A null animation or a bone name that is not found both fall through to the zero vector.
        if (anim != null)
        {
            Bone bone = anim.skeleton.FindBone(boneName);
            if (bone != null)
            {
                // isLeft negates only X, mirroring the bone across the skeleton's origin: worldX
                // 1.5 and worldY 2 give (-1.5, 2, 0). Z is always 0.
                if (isLeft) { return new Vector3(-bone.worldX, bone.worldY, 0); }
                else { return new Vector3(bone.worldX, bone.worldY, 0); }
            }
        }
        return new Vector3();
    }

    public static Vector3 GetBusMountPos(GameObject obj, int index)
    {
        // Index 2 reads bone "Mount2". The position is never mirrored, and an object without a
        // SkeletonAnimation gets the zero vector.
        return GetAnimationMountPos(obj.GetComponent<SkeletonAnimation>(), "Mount" + index.ToString());
    }

    public static Vector3 GetAttackEffectPos(SkeletonAnimation skeleAnim, bool isLeft)
    {
        return GetAnimationMountPos(skeleAnim, "Mount_AttackShot", isLeft);
    }

    public static Vector3 GetHeadEffectPos(SkeletonAnimation skeleAnim)
    {
        return GetAnimationMountPos(skeleAnim, "Mount_Head");
    }

    public static Vector3 GetBodyEffectPos(SkeletonAnimation skeleAnim)
    {
        return GetAnimationMountPos(skeleAnim, "Mount_Body");
    }

    public static Vector3 GetFootEffectPos(SkeletonAnimation skeleAnim)
    {
        return GetAnimationMountPos(skeleAnim, "Mount_Foot");
    }

    public static Vector3 GetHitEffectPos(SkeletonAnimation skeleAnim, bool isLeft)
    {
        return GetAnimationMountPos(skeleAnim, "Mount_Hit", isLeft);
    }
    public static Vector3 GetHit1EffectPos(SkeletonAnimation skeleAnim, bool isLeft)
    {
        return GetAnimationMountPos(skeleAnim, "Mount_Hit1", isLeft);
    }
    public static Vector3 GetHit2EffectPos(SkeletonAnimation skeleAnim, bool isLeft)
    {
        return GetAnimationMountPos(skeleAnim, "Mount_Hit2", isLeft);
    }

    public static Vector3 GetGraspEffectPos(SkeletonAnimation skeleAnim, bool isLeft)
    {
        return GetAnimationMountPos(skeleAnim, "Mount_Grasp", isLeft);
    }

    public static Vector3 GetTowerLeftAttackPos(SkeletonAnimation skeleAnim)
    {
        // The tower's left and right shot points are two separate bones, so neither is mirrored.
        return GetAnimationMountPos(skeleAnim, "Mount_AttackShot1");
    }

    public static Vector3 GetTowerRightAttackPos(SkeletonAnimation skeleAnim)
    {
        return GetAnimationMountPos(skeleAnim, "Mount_AttackShot2");
    }
}
