/*
 * Keeps the catalogue of measured scenes: lookup lists hold distinct scene names, resolutions and
 * codecs, and AllScene holds Scene records that refer to them by index. Add fills the lookups and
 * appends a record. The Get methods resolve one ID of the record at a given AllScene position,
 * FindFrameSize searches records by an ID triple, and GetPackageLength sizes the per-frame header
 * used for traffic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Calculator.Model
{
    /// <summary>
    /// Содержит условия расчёта
    /// </summary>
    [Serializable]
    public class MyScenes
    {
        public List<Size> MyResolutions;
        public List<string> Codecs;
        public List<string> NameScenes;
        /// <summary>
        /// Each Scene stores NameID, ResolutionID and CodecID as positions in the three lists
        /// above, so removing or reordering their items would make stored IDs point elsewhere.
        /// </summary>
        public List<Scene> AllScene;
        

        public MyScenes()
        {
            MyResolutions = new List<Size>();
            Codecs = new List<string>() ;
            AllScene = new List<Scene>();
            NameScenes = new List<string>();
           
        }

        public void Add(string name, Size resolution, string codec, uint frameSize, string fileName, string filePath)
        {
            Scene scene = new Scene();
            scene.FrameSize = frameSize;
            // Each name, resolution and codec is stored once: an existing value reuses its index,
            // a new one is appended and gets Count - 1, so a third distinct name gets NameID 2.
            int id = NameScenes.IndexOf(name);
            if (id == -1)
            {
                NameScenes.Add(name);
                id = NameScenes.Count - 1;               
            }
            scene.NameID = id;

            id = MyResolutions.IndexOf(resolution);
            if (id == -1)
            {
                MyResolutions.Add(resolution);
                id = MyResolutions.Count - 1;
            }
            scene.ResolutionID = id;

            id = Codecs.IndexOf(codec);
            if (id == -1)
            {
                Codecs.Add(codec);
                id = Codecs.Count - 1;
            }
            scene.CodecID = id;
            AllScene.Add(scene);
        }


       

        /// <summary>
        /// These getters index AllScene first, so Index must be a record position, not a name,
        /// codec or resolution ID; out-of-range values throw.
        /// </summary>
        public string GetName(int Index)
        {
            return NameScenes[AllScene[Index].NameID];
        }

        public string GetCodec(int Index)
        {
            return Codecs[AllScene[Index].CodecID];
        }

        public Size GetResolution(int Index)
        {
            return MyResolutions[AllScene[Index].ResolutionID];
        }

        public uint GetFrameSize(int Index)
        {
            return AllScene[Index].FrameSize;
        }

        public uint FindFrameSize(int NameSceneID, int CodecID, int ResolutionID)
        {
            // uint.MaxValue signals that no record has all three IDs; if several match, the first
            // one added wins.
            uint res = uint.MaxValue;
            foreach (var scene in AllScene)
                if (scene.NameID == NameSceneID && scene.CodecID == CodecID && scene.ResolutionID == ResolutionID)
                {
                    res = scene.FrameSize;
                    break;
                }
            return res;
        }

        public List<string> SceneNames
        {
            get { return NameScenes; }
        }

        public List<string> CodecNames
        {
            get { return Codecs; }
        }

        /// <summary>
        /// Получить длину пакета, на основе этой длины будет рассчитываться трафик
        /// </summary>
        /// <param name="CodecID">ID кодека</param>
        /// <param name="FrameSize">Размер одного кадра</param>
        /// <returns>Длина пакета</returns>
        public uint GetPackageLength(int CodecID, uint FrameSize)
        {
            // The fixed cases assume Codecs holds MJPEG at 0, h264 at 1 and h265 at 2, while Add
            // assigns codec IDs in first-seen order.
            switch (CodecID)
            {
                case 1: //h264

                    // The header lines total 90 characters; adding the decimal digits of FrameSize
                    // and a final CRLF gives, for FrameSize 50000, 90 + 5 + 2 = 97.
                    return (uint)(("<UUID identifier>\r\n" +
                        "<Length>\r\n" +
                        "<Axis ID>\r\n" +
                        "<User data>\r\n" +
                        "<Product information>\r\n" +
                        "<Time stamp>\r\n").Length + FrameSize.ToString().Length + "\r\n".Length);

                case 2: //h265

                    return (uint)(("<UUID identifier>\r\n" +
                        "<Length>\r\n" +
                        "<Axis ID>\r\n" +
                        "<User data>\r\n" +
                        "<Product information>\r\n" +
                        "<Time stamp>\r\n").Length + FrameSize.ToString().Length + "\r\n".Length);

                case 0: //MJPEG 

                    // These three lines total 55 characters, so a 50000-byte frame yields 55 + 5 +
                    // 2 = 62.
                    return (uint)(("--<boundary>\r\n" +
                        "Content-Type: image/jpeg\r\n" +
                        "Content-Length:").Length + FrameSize.ToString().Length + "\r\n".Length);

                default:
                    return uint.MaxValue;
            }
        }


        internal int GetResolutionID(string  Resolution)
        {
            if (Resolution == null)
                return -1;
            // Expects text like 1920X1080 with an uppercase X; without it Splitter has one item
            // and Splitter[1] throws, and non-numeric parts make int.Parse throw.
            string[] Splitter = Resolution.Split('X');
            int width = int.Parse(Splitter[0]);
            int height = int.Parse(Splitter[1]);
            int res = -1;
            for (int k = 0; k < MyResolutions.Count; k++)
                if (width == MyResolutions[k].Width)
                    if (height == MyResolutions[k].Height)
                    {
                        res = k;
                        break;
                    }
            return res;
        }
    }
    
}
