/*
 * Concrete, serializable subclass that adds no members to BackgroundPlaneAbstractBehaviour.
 */
namespace Vuforia
{
    [System.Serializable]
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
    {
    }
}
