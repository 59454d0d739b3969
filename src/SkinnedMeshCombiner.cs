/*
 * Merges the enabled skinned meshes under this object that share one material into a single
 * SkinnedMeshRenderer added here, all in Start. The bones are pooled without duplicates, each
 * vertex weight is remapped into that pool, and the meshes are combined in the same renderer order
 * so the weights line up with the merged vertices.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinnedMeshCombiner : MonoBehaviour
{
    /// <summary>
    /// Taken from the first enabled renderer found; only renderers using this exact shared material
    /// are merged, and the rest are left untouched.
    /// </summary>
    Material baseMat;
    SkinnedMeshRenderer newSkin;

    List<SkinnedMeshRenderer> smRenderers;

    // Start is called before the first frame update
    void Start()
    {
        smRenderers = new List<SkinnedMeshRenderer>();

        // create new meshes
        List<Transform> transforms = new List<Transform>();
        List<BoneWeight> boneWeights = new List<BoneWeight>();
        List<CombineInstance> combineList = new List<CombineInstance>();

        SkinnedMeshRenderer[] localSkins = GetComponentsInChildren<SkinnedMeshRenderer>();
        print(localSkins.Length);
        foreach (SkinnedMeshRenderer smr in localSkins)
        {

            if (smr.enabled)
            {
                if (baseMat == null)
                {
                    print(smr.name);
                    baseMat = smr.sharedMaterial;
                }
                if (smr.sharedMaterial == baseMat)
                {
                    print(smr.name);
                    smRenderers.Add(smr);
                }
            }
            
        }

        int subs = 0;
        foreach (SkinnedMeshRenderer smr in smRenderers)
        {
            
            subs = subs + smr.sharedMesh.subMeshCount;
        }
        int[] a_lengths = new int[subs];
        for (int n = 0; n < smRenderers.Count; n++)
        {
            SkinnedMeshRenderer smr = smRenderers[n];
            foreach (Transform bone in smr.bones)
            {
                // Deduplicated so a bone shared by several meshes appears once in the merged
                // skeleton.
                if (!transforms.Contains(bone))
                {
                    transforms.Add(bone);
                }
            }

            BoneWeight[] meshBoneweight = smr.sharedMesh.boneWeights;

            foreach (BoneWeight bw in meshBoneweight)
            {
                BoneWeight bWeight = bw;

                // Remaps each index from this renderer's bone array into the pooled list: if A has
                // bones [hip, spine] and B has [spine, arm], the pool is [hip, spine, arm], so a B
                // weight with index 1 (arm) becomes 2.
                bWeight.boneIndex0 = transforms.IndexOf(smr.bones[bw.boneIndex0]);
                bWeight.boneIndex1 = transforms.IndexOf(smr.bones[bw.boneIndex1]);
                bWeight.boneIndex2 = transforms.IndexOf(smr.bones[bw.boneIndex2]);
                bWeight.boneIndex3 = transforms.IndexOf(smr.bones[bw.boneIndex3]);

                boneWeights.Add(bWeight);
            }

            CombineInstance ci = new CombineInstance();
            ci.transform = smr.transform.localToWorldMatrix;
            ci.mesh = smr.sharedMesh;
            a_lengths[n] = ci.mesh.vertexCount;

            combineList.Add(ci);
            smr.enabled = false;


        }

        // Create a new bindpose list to pass on to the smr.
        List<Matrix4x4> bindPoses = new List<Matrix4x4>();
        for (int index = 0; index < transforms.Count; index++)
        {
            // Bind poses come from where the bones sit at the moment Start runs, so that pose
            // becomes the rest pose of the merged mesh.
            bindPoses.Add(transforms[index].worldToLocalMatrix);
        }


        newSkin = gameObject.AddComponent<SkinnedMeshRenderer>();

        newSkin.sharedMesh = new Mesh();
        // Submeshes merge into one and each mesh is moved by its renderer's world matrix; vertex
        // order follows renderer order, matching the weight list.
        newSkin.sharedMesh.CombineMeshes(combineList.ToArray(), true, true);

        newSkin.bones = transforms.ToArray();
        newSkin.material = baseMat;

        newSkin.sharedMesh.boneWeights = boneWeights.ToArray();
        newSkin.sharedMesh.bindposes = bindPoses.ToArray();
        newSkin.sharedMesh.RecalculateBounds();

    }

}
