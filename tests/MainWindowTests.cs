/*
 * Checks how a sensor reading, taken from the file named in EVLENOUSB_SENSOR as temperature then
 * humidity, reaches the main window's labels and TEMPer.vsensor. Also checks how the window
 * notices that file appearing and disappearing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using TEMPerV21;
using Xunit;

namespace TEMPerHUM.Tests
{
    public class MainWindowTests : ProgramTest
    {
        [Fact]
        public void ReadingsFollowTheSensor()
        {
            this.Sensor("20 40");
            App app = this.Start();
            TEMPer main = app.Main;
            Assert.Equal("20.0C", app.On(() => main.lb_currentTemper.Text));
            Assert.Equal("6.0C", app.On(() => main.lb_dew.Text));
            Assert.Equal(20.0, TEMPer.vsensor.Temperature);
            Timer timerRead = app.Field<Timer>(main, "timerRead");
            // Stopped so only the tick below reads the sensor, and readings counts exactly the
            // samples taken before it.
            app.On(() => timerRead.Stop());
            int before = app.Field<int>(main, "readings");

            this.Sensor("30 60");
            app.On(() => Reflect.Call(main, "timerRead_Tick", null, EventArgs.Empty));

            Assert.Equal(new[] { "30.0C", "30.0C", "20.0C", "21.4C", "60.0%", "60.0%", "40.0%" }, app.On(() => new[]
            {
                main.lb_currentTemper.Text, main.lb_maxTemper.Text, main.lb_minTemper.Text, main.lb_dew.Text,
                main.lb_currentHUM.Text, main.lb_maxHUM.Text, main.lb_minHUM.Text,
            }));
            // The average folds the new reading into the running count: if before were 3,
            // (20×3+30)/4 = 22.5, shown as "22.5C".
            Assert.Equal(((20.0 * before + 30) / (before + 1)).ToString("0.0", CultureInfo.InvariantCulture) + "C", app.On(() => main.lb_avgTemper.Text));
            Assert.Equal(((40.0 * before + 60) / (before + 1)).ToString("0.0", CultureInfo.InvariantCulture) + "%", app.On(() => main.lb_avgHUM.Text));
            Assert.Equal(30.0, TEMPer.vsensor.Temperature);
            Assert.Equal(60.0, TEMPer.vsensor.Humidity);
            Assert.False(string.IsNullOrEmpty(TEMPer.vsensor.Time));
        }

        [Fact]
        public void MissingSensorIsPickedUpWhenPluggedAndDroppedWhenPulled()
        {
            App app = this.Start();
            // pDevice stays -1 while no sensor file exists.
            Assert.Equal((IntPtr)(-1), app.On(() => app.Main.pDevice));
            Assert.Contains("No sensor found", app.Log);

            this.Sensor("21.5 50");
            // The program's own polling picks up the new file; the test just waits for the label.
            Wait.For(() => app.On(() => app.Main.lb_currentTemper.Text == "21.5C"));
            Assert.NotEqual((IntPtr)(-1), app.On(() => app.Main.pDevice));
            Assert.Contains("Sensor found.", app.Log);

            File.Delete(this.SensorFile);
            // Deleting the file sets pDevice back to -1.
            Wait.For(() => app.On(() => app.Main.pDevice == (IntPtr)(-1)));
            Assert.Contains("Sensor removed", app.Log);
        }
    }
}
