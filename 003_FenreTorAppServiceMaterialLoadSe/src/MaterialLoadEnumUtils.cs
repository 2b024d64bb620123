/*
 * Turns the unloading-type enum into display strings for a selection list, and maps a chosen list
 * position back to its enum value. Both directions read the same filtered and ordered array, so
 * positions line up.
 */
using System;
using System.Linq;
using MaterialLoadServiceConsumer.Droid;

namespace FenreTor.AppService.MaterialLoadServiceConsumer
{
    public static class MaterialLoadEnumUtils
    {
        /// <summary>
        /// Rebuilt on every access. Unknown is dropped and the rest keep numeric order
        /// (DistributorVehicle 0, Depot 1, Self 2), so list index 1 is Depot.
        /// </summary>
        static MaterialLoadMaterialLoadUnloadingType[] SelectableTypes => Enum.GetValues(typeof(MaterialLoadMaterialLoadUnloadingType))
                .Cast<MaterialLoadMaterialLoadUnloadingType>()
                .Where(e => e != MaterialLoadMaterialLoadUnloadingType.Unknown)
                .ToArray();

        public static string[] GetMaterialLoadTypeStringList() => SelectableTypes
                .Select(e => ToDescriptiveString(e)).ToArray();

        /// <summary>
        /// An index outside 0..2 throws IndexOutOfRangeException.
        /// </summary>
        public static MaterialLoadMaterialLoadUnloadingType GetTypeFromIndexInArray(int index) => SelectableTypes[index];

        public static string ToDescriptiveString(this MaterialLoadMaterialLoadUnloadingType type)
        {
            switch (type)
            {
                case MaterialLoadMaterialLoadUnloadingType.DistributorVehicle:
                    return Strings.Distributor;
                case MaterialLoadMaterialLoadUnloadingType.Depot:
                    return Strings.Depot;
                case MaterialLoadMaterialLoadUnloadingType.Self:
                    return Strings.Self;
                default:
                    return Strings.Unknown;
            }
        }
    }
}
