/*
 * Runs background matting with a PaddleSegSharp engine. The constructor builds the engine with a
 * null model root and default parameters, then calls Init again after setting bgtransparent.
 * ProcessImage reads an image file into bytes and passes them to Seg with the output path and a
 * generated background file name.
 */
using PaddleSegSharp;
using System;
using System.IO;

namespace BackgroundMatting
{
    internal class MattingRunner
    {
        private PaddleSegMattingEngine m_matting = null;
        private MattingParameter mattingparam = null;
        private string m_modelRootPath = null;
        public MattingRunner()
        {
            m_matting = new PaddleSegMattingEngine();
            mattingparam = new MattingParameter();
            m_matting.Init(m_modelRootPath, mattingparam);
            mattingparam.bgtransparent = true;
            m_matting.Init(m_modelRootPath, mattingparam);
        }
        public void ProcessImage(string inputImage, string outputImage)
        {
            // The name has one-second resolution, so two calls within the same second produce the
            // same background file name.
            string bgImage = "Image" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            byte[] data = File.ReadAllBytes(inputImage);
            m_matting.Seg(data, outputImage, bgImage);
        }
    }
}
