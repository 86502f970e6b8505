using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Shader/Material library
    /// </summary>
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        /// <summary>
        /// Creates a new material factory instance.
        /// </summary>
        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        /// <summary>
        /// Gets a material. Creates it before if it doesn't exist in the library.
        /// </summary>
        /// <param name="shaderName">The name of the shader to get</param>
        public Material Get(string shaderName)
        {
            Material material;

            // Materials are cached by the full shader name, so each shader is looked up and
            // instantiated once per factory, and later calls return the same instance.
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                Shader shader = Shader.Find(shaderName);

                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // DontSave keeps the material out of scenes and assets, so it has to be released
                // through Dispose. The name keeps only the text after the last '/', e.g.
                // "Hidden/Post FX/Bloom" gives "PostFX - Bloom".
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        /// <summary>
        /// Destroys every cached material; a later Get creates fresh ones.
        /// </summary>
        public void Dispose()
        {
            foreach (var material in m_Materials)
                GraphicsUtils.Destroy(material.Value);

            m_Materials.Clear();
        }
    }
}
