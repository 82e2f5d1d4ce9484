/*
 * Deduplicates materials across renderers through one lazily created shared instance: each
 * material passing through is matched against earlier ones, and renderers are pointed at the first
 * equivalent material seen. Shaders are unified by name first; a material then counts as
 * equivalent when its shader name matches and, for the colour shader, its colour matches, or, for
 * the two texture shaders, its main texture name matches. Both caches only grow for the life of
 * the instance.
 */
using System.Collections.Generic;
using UnityEngine;

class LTMatShareHelper
{
    private LTMatShareHelper()
    {
        _cacheMats = new List<Material>();
        _cacheShaders = new List<Shader>();
    }

    static LTMatShareHelper _instance;
    public static LTMatShareHelper instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LTMatShareHelper();
            }
            return _instance;
        }
    }

    List<Material> _cacheMats;
    List<Shader> _cacheShaders;

    public void CacheAndReplaceMat(GameObject obj)
    {
        CacheAndReplaceMat(obj.GetComponentsInChildren<Renderer>());
    }

    public void CacheAndReplaceMat(Renderer[] renders)
    {
        foreach (var rend in renders)
        {
            if (rend.sharedMaterials.Length > 1)
            {
                // The array is read, edited and assigned back as a whole because Unity's
                // sharedMaterials getter returns a copy.
                Material[] tmpMats = rend.sharedMaterials;
                for (int i = 0; i < tmpMats.Length; i++)
                {
                    tmpMats[i] = _CheckContainsMat(tmpMats[i]);
                }
                rend.sharedMaterials = tmpMats;
            }
            else
            {
                rend.sharedMaterial = _CheckContainsMat(rend.sharedMaterial);
            }
        }
    }

    private Material _CheckContainsMat(Material mat)
    {
        bool containsShader = false;
        for (int i = 0; i < _cacheShaders.Count; i++)
        {
            // A matching name switches the passed material itself to the cached shader object, so
            // the material is changed even when it is not replaced.
            if (_cacheShaders[i].name == mat.shader.name)
            {
                mat.shader = _cacheShaders[i];
                containsShader = true;
                break;
            }
        }
        if (!containsShader)
        {
            _cacheShaders.Add(mat.shader);
        }

        for (int i = 0; i < _cacheMats.Count; i++)
        {
            if (_cacheMats[i].shader.name == mat.shader.name)
            {
                if (mat.shader.name == "AlnoLor/LTColorDiffuse")
                {
                    if (_cacheMats[i].color == mat.color)
                    {
                        return _cacheMats[i];
                    }
                }
                else if (mat.shader.name == "Mobile/Diffuse" || mat.shader.name == "AlnoLor/LTTex")
                {
                    // The ?. operators make two materials without a main texture compare equal,
                    // since both sides are null.
                    if (_cacheMats[i].mainTexture?.name == mat.mainTexture?.name)
                    {
                        return _cacheMats[i];
                    }
                }
                else
                {
                    // Materials with any other shader never match: the warning is logged once per
                    // cached material sharing that shader, and the material is then cached as a
                    // new entry.
                    Debug.LogWarning("无法特殊优化的shader:" + mat.shader.name);
                }
            }
        }
        _cacheMats.Add(mat);
        return mat;
    }
}
