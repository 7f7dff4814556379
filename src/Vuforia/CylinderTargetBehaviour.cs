using System;
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// This class hooks up the CylinderTargetAbstractBehaviour with Unity.
    /// </summary>
    [Serializable]
    public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
    {
    }
}
