// Stand-in for the GDAL C# bindings (not served by NuGet here): the OGR driver, data source and layer calls the
// project makes, passed to the system GDAL library (libgdal.so.32 from the Debian package libgdal32) through its C API.
using System.Runtime.InteropServices;

namespace OSGeo.GDAL
{
    public static class Gdal
    {
        public static void AllRegister() => Native.GDALAllRegister();
    }
}

namespace OSGeo.OGR
{
    public static class Ogr
    {
        public static void RegisterAll() => Native.OGRRegisterAll();

        /// <summary> The driver of that name (e.g. "ESRIJSON", "GeoJSON", "ESRI Shapefile"), or null when GDAL has none. </summary>
        public static Driver GetDriverByName(string name)
        {
            var handle = Native.OGRGetDriverByName(name);
            return handle == IntPtr.Zero ? null : new Driver(handle);
        }
    }

    /// <summary> A driver belongs to GDAL's driver registry; disposing it releases nothing. </summary>
    public sealed class Driver : IDisposable
    {
        private readonly IntPtr handle;

        internal Driver(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary> Opens a data source (a path, or for some drivers the data itself); null when it cannot be opened. </summary>
        public DataSource Open(string utf8_path, int update)
        {
            var dataSource = Native.OGR_Dr_Open(handle, utf8_path, update);
            return dataSource == IntPtr.Zero ? null : new DataSource(dataSource);
        }

        public DataSource CreateDataSource(string utf8_path, string[] options)
        {
            using var nativeOptions = new StringList(options);
            var dataSource = Native.OGR_Dr_CreateDataSource(handle, utf8_path, nativeOptions.Handle);
            if (dataSource == IntPtr.Zero)
            {
                throw new ApplicationException(Native.LastError() ?? $"Cannot create data source '{utf8_path}'.");
            }

            return new DataSource(dataSource);
        }

        public void Dispose()
        {
        }
    }

    /// <summary> Disposing the data source closes it, which writes its content to disk. </summary>
    public sealed class DataSource : IDisposable
    {
        private IntPtr handle;

        internal DataSource(IntPtr handle)
        {
            this.handle = handle;
        }

        public Layer GetLayerByIndex(int index)
        {
            var layer = Native.OGR_DS_GetLayer(handle, index);
            return layer == IntPtr.Zero ? null : new Layer(layer);
        }

        public Layer CopyLayer(Layer src_layer, string new_name, string[] options)
        {
            using var nativeOptions = new StringList(options);
            var layer = Native.OGR_DS_CopyLayer(handle, src_layer.Handle, new_name, nativeOptions.Handle);
            if (layer == IntPtr.Zero)
            {
                throw new ApplicationException(Native.LastError() ?? $"Cannot copy layer '{new_name}'.");
            }

            return new Layer(layer);
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                Native.OGR_DS_Destroy(handle);
                handle = IntPtr.Zero;
            }
        }
    }

    /// <summary> A layer belongs to its data source; disposing it releases nothing. </summary>
    public sealed class Layer : IDisposable
    {
        internal Layer(IntPtr handle)
        {
            Handle = handle;
        }

        internal IntPtr Handle { get; }

        public void Dispose()
        {
        }
    }

    /// <summary> A NULL-terminated char** list in unmanaged memory. </summary>
    internal sealed class StringList : IDisposable
    {
        private readonly IntPtr[] strings;

        public StringList(string[] values)
        {
            if (values == null || values.Length == 0)
            {
                return;
            }

            strings = values.Select(Marshal.StringToCoTaskMemUTF8).ToArray();
            Handle = Marshal.AllocCoTaskMem(IntPtr.Size * (strings.Length + 1));
            for (int i = 0; i < strings.Length; i++)
            {
                Marshal.WriteIntPtr(Handle, i * IntPtr.Size, strings[i]);
            }

            Marshal.WriteIntPtr(Handle, strings.Length * IntPtr.Size, IntPtr.Zero);
        }

        public IntPtr Handle { get; }

        public void Dispose()
        {
            if (strings == null)
            {
                return;
            }

            foreach (var s in strings)
            {
                Marshal.FreeCoTaskMem(s);
            }

            Marshal.FreeCoTaskMem(Handle);
        }
    }
}

namespace OSGeo
{
    internal static class Native
    {
        private const string Library = "libgdal.so.32";

        [DllImport(Library)]
        internal static extern void GDALAllRegister();

        [DllImport(Library)]
        internal static extern void OGRRegisterAll();

        [DllImport(Library)]
        internal static extern IntPtr OGRGetDriverByName([MarshalAs(UnmanagedType.LPUTF8Str)] string name);

        [DllImport(Library)]
        internal static extern IntPtr OGR_Dr_Open(IntPtr driver, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, int update);

        [DllImport(Library)]
        internal static extern IntPtr OGR_Dr_CreateDataSource(IntPtr driver, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, IntPtr options);

        [DllImport(Library)]
        internal static extern IntPtr OGR_DS_GetLayer(IntPtr dataSource, int index);

        [DllImport(Library)]
        internal static extern IntPtr OGR_DS_CopyLayer(IntPtr dataSource, IntPtr sourceLayer, [MarshalAs(UnmanagedType.LPUTF8Str)] string newName, IntPtr options);

        [DllImport(Library)]
        internal static extern void OGR_DS_Destroy(IntPtr dataSource);

        [DllImport(Library)]
        private static extern IntPtr CPLGetLastErrorMsg();

        internal static string LastError()
        {
            var message = Marshal.PtrToStringUTF8(CPLGetLastErrorMsg());
            return string.IsNullOrEmpty(message) ? null : message;
        }
    }
}
