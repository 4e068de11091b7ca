namespace MXFramework
{
    /// <summary>
    /// An helper class for MXPolarizationType.
    /// </summary>
    public class MXPolarizationTypeConvertor
    {
        /// <summary>
        /// Translate a member of the MXFramework.MXPolarizationType enum to an int.
        /// </summary>
        /// <param name="Polarization">The member to be translated.</param>
        /// <returns>The int that represent the Polarization type.</returns>
        public static int MXPolarizationTypeToInt(MXPolarizationType Polarization)
        {
            // Zero means Off and not Horizontal, so a cleared field turns the polarization off.
            switch (Polarization)
            {                
                case MXPolarizationType.Off :
                    return 0;
                case MXPolarizationType.Horizontal :
                    return 1;
                case MXPolarizationType.Vertical :
                    return 2;
                default :
                    return -1;
            }
        }

        /// <summary>
        /// Translate a number that represent a Polarization value to a PolarizationType value.
        /// </summary>
        /// <param name="Polarization">The number of the Polarization value to translate.</param>
        /// <returns>The member of MXFrameWork.MXPolarizationType that correspond to the value num.</returns>
        public static MXPolarizationType IntToMXPolarizationType(uint Polarization)
        {
            switch (Polarization)
            {                
                case 0 :
                    return MXPolarizationType.Off;
                case 1 :
                    return MXPolarizationType.Horizontal;
                case 2 :
                    return MXPolarizationType.Vertical;
                default :
                    return MXPolarizationType.Unknown;
            }
        }
    }
}
