/*
 * Steps through the frames of a multi-frame image along its first frame dimension, returning a
 * clone of each selected frame as a separate image.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace OBROTRA.Util
{
public class AnimatedGifImageHelper
{
    private Image gif = null;
    private FrameDimension frameDimension;
    private int frameCount;
    private int currentFrame = -1;

    public AnimatedGifImageHelper(Image img)
    {
        gif = img;
        frameDimension = 
            new FrameDimension(gif.FrameDimensionsList[0]);
        frameCount = gif.GetFrameCount(frameDimension);
    }

    public Image GetFrame(int index)
    {
        gif.SelectActiveFrame(frameDimension, index);
        return ((Image)gif.Clone());
    }

    public Image GetNextFrame()
    {
        currentFrame += 1;
        // Past the last frame the index wraps to 0, so repeated calls cycle 0, 1, ...
        // frameCount-1, 0.
        if (currentFrame >= frameCount || currentFrame < 1)
            currentFrame = 0;
        return GetFrame(currentFrame);
    }
}
}
