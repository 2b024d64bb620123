/*
 * Holds a Lat/Lng pair of doubles, with no range checking.
 */
namespace FenreTor.AppService.RestServices.CommonModels {
    public class CoordinateModel {
        public double Lat { get; set; }
        public double Lng { get; set; }
    }
}
