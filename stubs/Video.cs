// Stand-in for XNA's Video and VideoPlayer, a video renderer that MonoGame's DesktopGL lacks (its own
// throw NotImplementedException). Declared in the global namespace, so the game's unqualified Video
// and VideoPlayer reach these. A video is only its Duration: playing it keeps State at Playing for
// that long in real time, and its frame is blank. VideoWriter builds the content, VideoReader loads it.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

public class Video
{
    public TimeSpan Duration { get; set; }
    [ContentSerializerIgnore]
    public Texture2D Cuadro;
}

public class VideoPlayer
{
    private Video video;
    private Stopwatch reloj = new Stopwatch();
    public bool IsLooped { get; set; }

    public MediaState State
    {
        get
        {
            if (video != null && reloj.IsRunning && (IsLooped || reloj.Elapsed < video.Duration))
                return MediaState.Playing;
            return MediaState.Stopped;
        }
    }

    public void Play(Video video)
    {
        this.video = video;
        reloj.Restart();
    }

    public void Stop()
    {
        reloj.Reset();
    }

    public Texture2D GetTexture()
    {
        return video.Cuadro;
    }
}

public class VideoReader : ContentTypeReader<Video>
{
    protected override Video Read(ContentReader input, Video existing)
    {
        IGraphicsDeviceService servicio = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
        Texture2D cuadro = new Texture2D(servicio.GraphicsDevice, 1, 1);
        cuadro.SetData(new[] { Color.Black });
        return new Video { Duration = TimeSpan.FromTicks(input.ReadInt64()), Cuadro = cuadro };
    }
}

[ContentTypeWriter]
public class VideoWriter : ContentTypeWriter<Video>
{
    protected override void Write(ContentWriter output, Video value)
    {
        output.Write(value.Duration.Ticks);
    }

    public override string GetRuntimeReader(TargetPlatform targetPlatform)
    {
        return "VideoReader, Stubs";
    }
}
