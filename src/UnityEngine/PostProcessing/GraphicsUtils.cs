namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Helpers for the post-processing materials. Destroy removes an object that MaterialFactory
    /// made, such as a cached material.
    /// </summary>
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
