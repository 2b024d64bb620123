/*
 * Enums shared by the Elrapp road-reference models.
 */
namespace FenreTor.AppService.RestServices.Elrapp {
    /// <summary>
    /// Unknown is the zero value, so an unset direction reads as Unknown.
    /// </summary>
    public enum Direction {
        Unknown,
        Forward,
        Backwards
    }
    public enum R11ClosureStatus {
        Y,
        N,
        S,
    }
    public enum R11Lane {
        V,
        H,
    }
    /// <summary>
    /// The explicit values 48 and 49 mean the default value 0 matches no member.
    /// </summary>
    public enum R5AttachmentCategory {
        Damage = 48,
        Improvement = 49,
    }
    public enum R11SchemeType {
        SKREDFARE,
        SKRED,
    }
    public enum RSchemaType {
        Unknown,
        R11,
        R2,
        R5,
    }
}
