/*
 * Caches one Material per shader name for post-processing. Get builds the material on first
 * request from Shader.Find and returns the cached one afterwards, while Dispose destroys every
 * cached material and empties the cache, so a later Get builds a fresh one.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                // An unknown shader throws and leaves nothing in the cache.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name uses the part after the last slash, e.g. "Hidden/Post FX/Bloom" gives
                // "PostFX - Bloom"; a name with no slash is kept whole, because LastIndexOf
                // returns -1.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            var enumerator = m_Materials.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var pair = enumerator.Current;
                GraphicsUtils.Destroy(pair.Value);
            }

            m_Materials.Clear();
        }
    }
}
