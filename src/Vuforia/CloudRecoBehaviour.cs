/*
 * Serializable concrete subclass that declares nothing beyond CloudRecoAbstractBehaviour.
 */
using System;
using UnityEngine;


namespace Vuforia
{
    [Serializable]
    public class CloudRecoBehaviour : CloudRecoAbstractBehaviour
    {

    }
}
