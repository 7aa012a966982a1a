/*
 * Concrete subclass of CylinderTargetAbstractBehaviour that adds no members, so all its behaviour
 * comes from the base class.
 */
using UnityEngine;

namespace Vuforia
{
    public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
    {
        #region PUBLIC_MEMBER_VARIABLES



        #endregion // PUBLIC_MEMBER_VARIABLES



        #region PRIVATE_MEMBER_VARIABLES



        #endregion // PRIVATE_MEMBER_VARIABLES
    }
}
