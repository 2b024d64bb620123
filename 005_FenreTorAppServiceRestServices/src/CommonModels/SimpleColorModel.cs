/*
 * Holds colour channels as plain ints; nothing here limits their range.
 */
namespace FenreTor.AppService.RestServices.CommonModels {
    public class SimpleColorModel {
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
    }
}
