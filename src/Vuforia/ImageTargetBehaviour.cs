/*
 * Concrete subclass of ImageTargetAbstractBehaviour that adds no members, so all its behaviour
 * comes from the base class.
 */
using UnityEngine;

namespace Vuforia
{
    public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
    {
        #region PUBLIC_MEMBER_VARIABLES



        #endregion // PUBLIC_MEMBER_VARIABLES



        #region PRIVATE_MEMBER_VARIABLES



        #endregion // PRIVATE_MEMBER_VARIABLES
    }
}
