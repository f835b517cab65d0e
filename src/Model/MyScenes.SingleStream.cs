/*
 * Stores frame sizes per scene name, resolution and codec. Each distinct name, resolution and
 * codec is kept once in its own list, and every Scene records list positions. Lookups go either by
 * scene index in AllScene or by the three positions, and the codec position also selects the
 * header length added per frame.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Calculator.Model
{
  [System.Serializable]
  public class MyScenes
  {
    public List<Size> MyResolutions;
    public List<string> Codecs;
    public List<string> NameScenes;
    public List<Scene> AllScene;

    public MyScenes()
    {
      this.MyResolutions = new List<Size>();
      this.Codecs = new List<string>();
      this.AllScene = new List<Scene>();
      this.NameScenes = new List<string>();
    }

    /// <summary>
    /// A name, resolution or codec not seen before is appended, so its ID is its list position and
    /// stays valid as long as nothing is removed; a repeated combination is stored again as a
    /// separate scene.
    /// </summary>
    public void Add(string name, Size resolution, string codec, uint frameSize, string fileName, string filePath)
    {
      Scene scene = default (Scene);
      scene.FrameSize = frameSize;
      int nameID = this.NameScenes.IndexOf(name);
      if (nameID == -1)
      {
        this.NameScenes.Add(name);
        nameID = this.NameScenes.Count - 1;
      }
      scene.NameID = nameID;
      int resolutionID = this.MyResolutions.IndexOf(resolution);
      if (resolutionID == -1)
      {
        this.MyResolutions.Add(resolution);
        resolutionID = this.MyResolutions.Count - 1;
      }
      scene.ResolutionID = resolutionID;
      int codecID = this.Codecs.IndexOf(codec);
      if (codecID == -1)
      {
        this.Codecs.Add(codec);
        codecID = this.Codecs.Count - 1;
      }
      scene.CodecID = codecID;
      this.AllScene.Add(scene);
    }

    public string GetName(int Index)
    {
      return this.NameScenes[this.AllScene[Index].NameID];
    }

    public string GetCodec(int Index)
    {
      return this.Codecs[this.AllScene[Index].CodecID];
    }

    public Size GetResolution(int Index)
    {
      return this.MyResolutions[this.AllScene[Index].ResolutionID];
    }

    public uint GetFrameSize(int Index)
    {
      return this.AllScene[Index].FrameSize;
    }

    /// <summary>
    /// Returns the size of the first matching scene, or uint.MaxValue when none matches.
    /// </summary>
    public uint FindFrameSize(int NameSceneID, int CodecID, int ResolutionID)
    {
      uint res = uint.MaxValue;
      foreach (Scene scene in this.AllScene)
      {
        if (scene.NameID == NameSceneID && scene.CodecID == CodecID && scene.ResolutionID == ResolutionID)
        {
          res = scene.FrameSize;
          break;
        }
      }
      return res;
    }

    public List<string> SceneNames
    {
      get
      {
        return this.NameScenes;
      }
    }

    public List<string> CodecNames
    {
      get
      {
        return this.Codecs;
      }
    }

    /// <summary>
    /// Header template length plus the digit count of FrameSize plus a line break, so a 12345-byte
    /// frame adds 5 digits. Codec positions other than 0 and 1 give uint.MaxValue.
    /// </summary>
    public uint GetPackageLength(int CodecID, uint FrameSize)
    {
      if (CodecID == 1)
        return (uint) ("<UUID identifier>\r\n<Length>\r\n<Axis ID>\r\n<User data>\r\n<Product information>\r\n<Time stamp>\r\n".Length + FrameSize.ToString().Length + "\r\n".Length);
      if (CodecID == 0)
        return (uint) ("--<boundary>\r\nContent-Type: image/jpeg\r\nContent-Length:".Length + FrameSize.ToString().Length + "\r\n".Length);
      return uint.MaxValue;
    }

    /// <summary>
    /// Expects width and height split by an uppercase X, and int.Parse accepts the spaces that
    /// ResolutionToVisibilityConverter puts around it. Null text or an unknown size gives -1, while
    /// text without an X throws when the second part is read.
    /// </summary>
    internal int GetResolutionID(string Resolution)
    {
      if (Resolution == null)
        return -1;
      string[] Splitter = Resolution.Split('X');
      int width = int.Parse(Splitter[0]);
      int height = int.Parse(Splitter[1]);
      int res = -1;
      for (int index = 0; index < this.MyResolutions.Count; ++index)
      {
        if (width == this.MyResolutions[index].Width && height == this.MyResolutions[index].Height)
        {
          res = index;
          break;
        }
      }
      return res;
    }
  }
}
