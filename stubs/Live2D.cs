// Stand-in for the Live2D Cubism SDK, which no registry serves: only the members the game's scripts
// call (HPItem names the Raycasting namespace, which holds one empty class so that it exists).
namespace Live2D.Cubism.Core
{
    public class CubismParameter
    {
        public float Value;
    }

    public class CubismModel : UnityEngine.Component
    {
        public CubismParameter[] Parameters;
    }
}

namespace Live2D.Cubism.Framework
{
    public enum CubismParameterBlendMode { Override }

    public static class CubismParameterExtensionMethods
    {
        /// <summary>Moves the value towards the given one by the weight; a weight of 1 sets it.</summary>
        public static void BlendToValue(this Core.CubismParameter parameter, CubismParameterBlendMode mode, float value, float weight) =>
            parameter.Value += (value - parameter.Value) * weight;
    }
}

namespace Live2D.Cubism.Framework.Raycasting
{
    public class CubismRaycaster : UnityEngine.Component { }
}
