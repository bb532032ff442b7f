// Stands in for the phone's Xamarin.Essentials: the sensors start and stop; a phone lying still sends no readings.
using System;

namespace Xamarin.Essentials
{
    public enum SensorSpeed
    {
        Default = 0,
        UI = 1,
        Game = 2,
        Fastest = 3
    }

    /// <summary>One sensor's on/off state; starting one that runs is an error, as on the phone.</summary>
    internal sealed class Sensor
    {
        private readonly string _name;
        private volatile bool _monitoring;

        internal Sensor(string name) => _name = name;

        internal bool IsMonitoring => _monitoring;

        internal void Start()
        {
            if (_monitoring)
                throw new InvalidOperationException(_name + " has already been started.");
            _monitoring = true;
        }

        internal void Stop() => _monitoring = false;
    }

    internal static class Sensors
    {
        internal static readonly Sensor Accelerometer = new Sensor(nameof(Accelerometer));
        internal static readonly Sensor Barometer = new Sensor(nameof(Barometer));
        internal static readonly Sensor Compass = new Sensor(nameof(Compass));
        internal static readonly Sensor Gyroscope = new Sensor(nameof(Gyroscope));
        internal static readonly Sensor Magnetometer = new Sensor(nameof(Magnetometer));
        internal static readonly Sensor OrientationSensor = new Sensor(nameof(OrientationSensor));

        internal static void StopAll()
        {
            foreach (var sensor in new[] { Accelerometer, Barometer, Compass, Gyroscope, Magnetometer, OrientationSensor })
                sensor.Stop();
        }
    }

    public static class Accelerometer
    {
        public static bool IsMonitoring => Sensors.Accelerometer.IsMonitoring;
        /// <summary>
        /// As in each sensor class here, the speed is ignored and no readings are ever sent, while
        /// Xamarin.Essentials starts the device sensor at that speed and raises ReadingChanged.
        /// </summary>
        public static void Start(SensorSpeed sensorSpeed) => Sensors.Accelerometer.Start();
        public static void Stop() => Sensors.Accelerometer.Stop();
    }

    public static class Barometer
    {
        public static bool IsMonitoring => Sensors.Barometer.IsMonitoring;
        public static void Start(SensorSpeed sensorSpeed) => Sensors.Barometer.Start();
        public static void Stop() => Sensors.Barometer.Stop();
    }

    public static class Compass
    {
        public static bool IsMonitoring => Sensors.Compass.IsMonitoring;
        public static void Start(SensorSpeed sensorSpeed) => Start(sensorSpeed, true);
        /// <summary>
        /// The low-pass filter flag is ignored as well.
        /// </summary>
        public static void Start(SensorSpeed sensorSpeed, bool applyLowPassFilter) => Sensors.Compass.Start();
        public static void Stop() => Sensors.Compass.Stop();
    }

    public static class Gyroscope
    {
        public static bool IsMonitoring => Sensors.Gyroscope.IsMonitoring;
        public static void Start(SensorSpeed sensorSpeed) => Sensors.Gyroscope.Start();
        public static void Stop() => Sensors.Gyroscope.Stop();
    }

    public static class Magnetometer
    {
        public static bool IsMonitoring => Sensors.Magnetometer.IsMonitoring;
        public static void Start(SensorSpeed sensorSpeed) => Sensors.Magnetometer.Start();
        public static void Stop() => Sensors.Magnetometer.Stop();
    }

    public static class OrientationSensor
    {
        public static bool IsMonitoring => Sensors.OrientationSensor.IsMonitoring;
        public static void Start(SensorSpeed sensorSpeed) => Sensors.OrientationSensor.Start();
        public static void Stop() => Sensors.OrientationSensor.Stop();
    }
}
