// Stands in for ControlToPng: renders the control into a WriteableBitmap (nothing is drawn here,
// so its pixels stay transparent) and encodes them as a PNG stream of the control's size.
using System;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;

public static class ControlToPng
{
    public static Stream RenderAsPNGStream(UIElement element)
    {
        var bitmap = new WriteableBitmap(element, null);
        bitmap.Render(element, null);

        var raw = new MemoryStream();
        using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
        {
            for (int y = 0; y < bitmap.PixelHeight; y++)
            {
                z.WriteByte(0);
                for (int x = 0; x < bitmap.PixelWidth; x++)
                {
                    int argb = bitmap.Pixels[y * bitmap.PixelWidth + x];
                    z.Write(new[] { (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb, (byte)(argb >> 24) }, 0, 4);
                }
            }
        }

        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
        var header = new byte[13];
        WriteInt(header, 0, bitmap.PixelWidth);
        WriteInt(header, 4, bitmap.PixelHeight);
        header[8] = 8;  // bits per channel
        header[9] = 6;  // RGBA
        WriteChunk(png, "IHDR", header);
        WriteChunk(png, "IDAT", raw.ToArray());
        WriteChunk(png, "IEND", new byte[0]);
        png.Position = 0;
        return png;
    }

    private static void WriteChunk(Stream png, string type, byte[] data)
    {
        var head = new byte[8];
        WriteInt(head, 0, data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
        png.Write(head, 0, 8);
        png.Write(data, 0, data.Length);
        var crc = new Crc32();
        crc.Append(new ReadOnlySpan<byte>(head, 4, 4));
        crc.Append(data);
        var sum = new byte[4];
        WriteInt(sum, 0, (int)crc.GetCurrentHashAsUInt32());
        png.Write(sum, 0, 4);
    }

    private static void WriteInt(byte[] buffer, int offset, int value)
    {
        buffer[offset] = (byte)(value >> 24);
        buffer[offset + 1] = (byte)(value >> 16);
        buffer[offset + 2] = (byte)(value >> 8);
        buffer[offset + 3] = (byte)value;
    }
}
