// Stand-in for the motherboard component of the DeviceId platform packages (DeviceId.Windows.Wmi,
// DeviceId.Linux), which are not served here: only AddMotherboardSerialNumber, which
// Common.EncryptionSettingsHelper calls. It reads the board serial number the Linux kernel
// exposes (empty where the file is missing or unreadable).
using DeviceId.Components;

namespace DeviceId;

public static class DeviceIdBuilderMotherboardExtensions
{
    public static DeviceIdBuilder AddMotherboardSerialNumber(this DeviceIdBuilder builder)
    {
        return builder.AddComponent("MotherboardSerialNumber", new FileContentsDeviceIdComponent("/sys/class/dmi/id/board_serial"));
    }
}
