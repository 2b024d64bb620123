/*
 * One sensor sample per request: an accelerometer reading as a time with X, Y and Z, or a
 * microphone reading as a time with a sound level; both replies carry only Code.
 */
using System;

namespace FenreTor.AppService.RestServices.VehicleExtraData {
    public class AddAccelerometerDataRequest : Request {
        public DateTime Time { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
    public class AddAccelerometerDataResponse : AppServiceResponse {
    }
    public class AddMicrophoneDataRequest : Request {
        public DateTime Time { get; set; }
        public double SoundLevel { get; set; }
    }
    public class AddMicrophoneDataResponse : AppServiceResponse {
    }
}
