/*
 * Assembles a character from separate part models. ModelConstruct parents each part under the
 * body's head, back or skirt joint, or under the character root, and SetParentAndTransform resets
 * each part to its parent's origin. For leg and shoes, SynthesisBoneTree then moves each of their
 * skinned bones onto the body bone with the same name, so those meshes follow the body's skeleton.
 * Without a body part, nothing is attached.
 */
using UnityEngine;
using PartsControl;

/// <summary>
/// キャラクターモデルの組み立てやボーンの紐づけを行うクラス
/// </summary>
public class CharacterPartsSynthesiser
{

    public CharacterPartsSynthesiser()
    {
    }

    /// <summary>
    /// キャラクターモデルの組み立てを行うクラス
    /// </summary>
    /// <param name="character_transform">キャラクターモデルのトランスフォーム</param>
    /// <param name="hair_parts">髪モデルのコンポーネント</param>
    /// <param name="face_parts">顔モデルのコンポーネント</param>
    /// <param name="body_parts">身体モデルのコンポーネント</param>
    /// <param name="leg_parts">脚モデルのコンポーネント</param>
    /// <param name="shoes_parts">靴モデルのコンポーネント</param>
    /// <param name="skirt_parts">スカートモデルのコンポーネント</param>
    /// <param name="head_parts">頭モデルのコンポーネント</param>
    /// <param name="deco_parts">デコレーションモデルのコンポーネント</param>
    /// <param name="back_parts">背負い物モデルのコンポーネント</param>
    public static void ModelConstruct(Transform character_transform,
                                        CharacterHair hair_parts,
                                        CharacterFace face_parts,
                                        CharacterBody body_parts,
                                        CharacterLeg leg_parts,
                                        CharacterShoes shoes_parts,
                                        CharacterSkirt skirt_parts,
                                        CharacterHead head_parts,
                                        CharacterDeco deco_parts,
                                        CharacterBack back_parts)
    {

        // Every other part hangs off a body joint or uses the body's bones, so a null body leaves
        // every part where it is.
        if (body_parts != null)
        {
            SetParentAndTransform(body_parts.transform, character_transform);

            if (face_parts != null)
            {
                SetParentAndTransform(face_parts.transform, body_parts._head_joint);
            }
            if (hair_parts != null)
            {
                SetParentAndTransform(hair_parts.transform, body_parts._head_joint);
            }
            if (deco_parts != null)
            {
                SetParentAndTransform(deco_parts.transform, body_parts._head_joint);
            }
            if (head_parts != null)
            {
                SetParentAndTransform(head_parts.transform, body_parts._head_joint);
            }
            if (back_parts != null)
            {
                SetParentAndTransform(back_parts.transform, body_parts._back_joint);
            }
            if (skirt_parts != null)
            {
                SetParentAndTransform(skirt_parts.transform, body_parts._skirt_joint);
            }
            if (leg_parts != null)
            {
                // Leg and shoes go under the root rather than under a joint, because their bones
                // are bound to the body skeleton right after. Both parts must expose skinned mesh
                // renderers with bone arrays.
                SetParentAndTransform(leg_parts.transform, character_transform);          //モデルルートボーンに対して計算

                SynthesisBoneTree(body_parts.GetSkinnedMeshRenderer().bones,
                                   leg_parts.GetSkinnedMeshRenderer().bones);
            }
            if (shoes_parts != null)
            {
                SetParentAndTransform(shoes_parts.transform, character_transform);        //モデルルートボーンに対して計算

                SynthesisBoneTree(body_parts.GetSkinnedMeshRenderer().bones,
                                   shoes_parts.GetSkinnedMeshRenderer().bones);
            }
        }
    }
    /// <summary>
    /// 指定した名前のボーンを直下の子から探し、見つかったボーンを返す
    /// </summary>
    /// <param name="root">探索対象のトランスフォーム</param>
    /// <param name="bone_name">探したい名前</param>
    /// <returns>見つかったトランスフォーム。なければnull。</returns>
    private static Transform SearchBone(Transform root, string bone_name)
    {
        // Looks only at direct children, not deeper descendants, and returns the first child whose
        // name matches exactly.
        for (int child_num = 0; child_num < root.childCount; ++child_num)
        {
            if (root.GetChild(child_num).name == bone_name)
            {
                return root.GetChild(child_num);
            }
        }
        return null;
    }

    /// <summary>
    /// ボーンの親子付けを行います。
    /// </summary>
    /// <param name="parent"> 親配列 </param>
    /// <param name="child"> 子配列 </param>
    public static void SynthesisBoneTree(Transform[] parent, Transform[] child)
    {
        // Each child bone is matched to the first parent bone with the same name, which is a
        // nested scan of child count times parent count. Child bones with no match keep their
        // current parent.
        for (int child_num = 0; child_num < child.Length; ++child_num)
        {
            for (int parent_num = 0; parent_num < parent.Length; ++parent_num)
            {
                if (child[child_num].name == parent[parent_num].name)
                {
                    // Local scale is saved first because SetParent keeps the world pose by default
                    // and would rewrite localScale to offset the new parent's scale; restoring it
                    // keeps the bone's own scale.
                    Vector3 scale_table = child[child_num].localScale;
                    child[child_num].SetParent(parent[parent_num]);
                    // Zero position and identity rotation snap the bone onto its namesake. For
                    // example, a leg bone that matches a body bone ends up in the same place as
                    // that body bone and moves with it.
                    child[child_num].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    child[child_num].localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
                    child[child_num].localScale = scale_table;
                    // Stops at the first match, so when parent bones share a name, the later ones
                    // are never used.
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 親そして座標、回転、スケールの割り当てを行う関数
    /// </summary>
    /// <param name="transform">割り当て先のトランスフォーム</param>
    /// <param name="parent">親にしたいトランスフォーム</param>
    private static void SetParentAndTransform(Transform transform, Transform parent)
    {
        // SetParent keeps the world pose by default, so the local reset that follows is what
        // actually places the part on the parent.
        transform.SetParent(parent);
        TransformAssignment(transform, parent);
    }
    /// <summary>
    /// 座標、回転、スケールの割り当てを行う関数
    /// </summary>
    /// <param name="variable">割り当て先のトランスフォーム</param>
    /// <param name="value">割り当てたいトランスフォーム</param>
    private static void TransformAssignment(Transform variable, Transform value)
    {
        // This sets identity local values, so the part sits exactly on the parent and does not
        // pick up the offset the parent has from its own parent a second time.
        variable.localPosition = Vector3.zero;
        variable.localRotation = Quaternion.identity;
        variable.localScale = Vector3.one;
    }
}
