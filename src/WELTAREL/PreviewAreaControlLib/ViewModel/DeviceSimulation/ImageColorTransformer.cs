namespace WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation
{
    using System;
    using System.Linq;
    using System.Windows.Media.Imaging;
    using ChildSheetOffset;
    using WELTAREL.Rasterizer;
    using WELTAREL.PreviewDocument.Settings;

    /// <summary>
    /// Transforms image so that it looks like it has been printed on a grayscale printer or on a specific type of printer.
    /// </summary>
    public class ImageColorTransformer : IImageTransformer
    {
        /// <summary>
        /// Gets or sets the color transform.
        /// </summary>
        /// <value>The color transform.</value>
        public ColorTransform ColorTransform { get; set; }

        /// <summary>
        /// Gets or sets the print quality transform.
        /// </summary>
        /// <value>The print quality transform.</value>
        public PrintQualityTransform PrintQualityTransform { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageColorTransformer"/> class.
        /// </summary>
        public ImageColorTransformer()
        {
            // Defaults are ColorDevice and NoTransform. With these, TransformImage takes the
            // colour path but no paper case matches and no quality change applies, so pixel values
            // come out unchanged.
            this.ColorTransform = ColorTransform.Normal;
            this.PrintQualityTransform = WELTAREL.PreviewDocument.Settings.PrintQualityTransform.Normal;
        }

        #region Data Computation Helper Methods

        /// <summary>
        /// Gets the intensity of the gray.
        /// </summary>
        /// <param name="cp">The Color elements.</param>
        /// <returns>Gray intensity.</returns>
        private byte GetIntensityOfGray(RgbColor cp)
        {
            // Gray of level K
            byte intensityOfGray = Math.Min(cp.Blue, cp.Green);
            // The gray level is the smallest of the three channels, the part all three share.
            // Example: (R200, G120, B80) gives 80.
            intensityOfGray = Math.Min(cp.Red, intensityOfGray);
            return intensityOfGray;
        }

        /// <summary>
        /// Cps the map to gray gradation.
        /// </summary>
        /// <param name="cp">The color palette member</param>
        /// <returns>A grayscale colour palette equivalent of the input colour palette.</returns>
        private RgbColor CpMapToGrayGradation(RgbColor cp)
        {
            // Sets all three channels to the shared gray level. Example: (200,120,80) becomes
            // (80,80,80).
            RgbColor colorPalleteMember = default(RgbColor);
            byte intensityOfGray = this.GetIntensityOfGray(cp);
            colorPalleteMember.Blue = intensityOfGray;
            colorPalleteMember.Green = intensityOfGray;
            colorPalleteMember.Red = intensityOfGray;
            return colorPalleteMember;
        }

        /// <summary>
        /// Whether the specified CP is color or not.
        /// </summary>
        /// <param name="cp">The CP.</param>
        /// <returns>true if it is a colour otherwise false for grey.</returns>
        private bool IsColor(RgbColor cp)
        {
            // A pixel counts as colour when any channel is above the minimum. Pure grays,
            // including black and white, return false, so the paper transforms leave them as they
            // are.
            byte intensityOfGray = this.GetIntensityOfGray(cp);
            if (cp.Blue - intensityOfGray > 0 || cp.Green - intensityOfGray > 0 || cp.Red - intensityOfGray > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the amount of gray present.
        /// </summary>
        /// <param name="cp">The original colour palette member.</param>
        /// <returns>A modified colour palette with gray intensity removed.</returns>
        private RgbColor RemovedGrayOfCP(RgbColor cp)
        {
            // Subtracting the minimum can never go below zero, so the byte casts do not wrap.
            // Example: (200,120,80) minus 80 gives (120,40,0).
            byte grayIntensity = this.GetIntensityOfGray(cp);
            RgbColor cpMemberMonochrome = new RgbColor()
                                                                       {
                                                                           Blue = (byte)(cp.Blue - grayIntensity),
                                                                           Red = (byte)(cp.Red - grayIntensity),
                                                                           Green = (byte)(cp.Green - grayIntensity)
                                                                       };
            return cpMemberMonochrome;
        }
        #endregion

        #region Transforms of big blocks

        /// <summary>
        /// Transforms the image.
        /// </summary>
        /// <param name="sourceImage">The source image.</param>
        /// <returns>transformed image.</returns>
        public BitmapSource TransformImage(BitmapSource sourceImage)
        {
            // Only Monochrome takes the grayscale path. Every other ColorTransform, ColorDevice
            // included, goes through the per-pixel colour path.
            BitmapSource ret = sourceImage;

            if (this.ColorTransform == ColorTransform.Grayscale)
            {
                ret = this.TransformGrayScalePixels(sourceImage);
            }
            else
            {
                ret = this.TransformColourPixels(sourceImage);
            }
            return ret;
        }

        /// <summary>
        /// Transform the grayscale pixels.
        /// </summary>
        /// <param name="srcImage">Source image.</param>
        /// <returns>Transformed image.</returns>
        private BitmapSource TransformGrayScalePixels(BitmapSource srcImage)
        {
            BitmapSource transformImage = srcImage;
            System.Collections.Specialized.NameValueCollection appSettings = System.Configuration.ConfigurationManager.AppSettings;
            // The Gray32Float conversion happens only when the app setting equals its default
            // value. Otherwise the source keeps its own pixel format, and only the quality step
            // below can change it.
            if (appSettings.Get(WELTAREL.PrintPreviewApp.AppsSettings.PreferTransformXps) == WELTAREL.PrintPreviewApp.AppsSettings.DefaultPreferTransformXps)
            {
                FormatConvertedBitmap convertedBitmap = new FormatConvertedBitmap();
                convertedBitmap.BeginInit();
                convertedBitmap.Source = srcImage;
                convertedBitmap.DestinationFormat = System.Windows.Media.PixelFormats.Gray32Float;
                convertedBitmap.EndInit();
                transformImage = convertedBitmap;
            }

            if (this.PrintQualityTransform == WELTAREL.PreviewDocument.Settings.PrintQualityTransform.FastDarkScreen)
            {
                int stride = transformImage.PixelWidth * (transformImage.Format.BitsPerPixel / 8) * 4;
                byte[] maskPixels2 = new byte[transformImage.PixelHeight * stride];
                transformImage.CopyPixels(maskPixels2, stride, 0);
                RgbColor cpPixel = default(RgbColor);
                RgbColor cpPixelOut = default(RgbColor);
                // Each step of 4 bytes is read as blue, green, red. The fourth byte of each group
                // is copied through untouched.
                for (int i = 0; i < maskPixels2.Length; i = i + 4)
                {
                    cpPixel.Blue = maskPixels2[i];
                    cpPixel.Green = maskPixels2[i + 1];
                    cpPixel.Red = maskPixels2[i + 2];
                    this.ApplyFastDarkScreen(this.PrintQualityTransform, cpPixel, out cpPixelOut);
                    maskPixels2[i] = cpPixelOut.Blue;
                    maskPixels2[i + 1] = cpPixelOut.Green;
                    maskPixels2[i + 2] = cpPixelOut.Red;
                }

                // The new bitmap reuses the source size, DPI and format. The byte layout must
                // therefore match the stride used in CopyPixels above.
                transformImage = BitmapSource.Create(transformImage.PixelWidth, transformImage.PixelHeight, transformImage.DpiX, transformImage.DpiY, transformImage.Format, null, maskPixels2, stride);
            }
            return transformImage;
        }

        /// <summary>
        /// Transforms the colour pixels.
        /// </summary>
        /// <param name="srcImage">The original bitmap.</param>
        /// <returns>A bitmap source containing transformed colours</returns>
        private BitmapSource TransformColourPixels(BitmapSource srcImage)
        {
            int stride = srcImage.PixelWidth * (srcImage.Format.BitsPerPixel / 8) * 4;
            byte[] maskPixels2 = new byte[srcImage.PixelHeight * stride];
            srcImage.CopyPixels(maskPixels2, stride, 0);
            RgbColor cpPixel = default(RgbColor);
            RgbColor cpPixelOut = default(RgbColor);
            // Same 4-byte B,G,R walk as the grayscale path. The fourth byte is left unchanged.
            for (int i = 0; i < maskPixels2.Length; i = i + 4)
            {
                cpPixel.Blue = maskPixels2[i];
                cpPixel.Green = maskPixels2[i + 1];
                cpPixel.Red = maskPixels2[i + 2];
                this.ApplyPreferredPaper(this.ColorTransform, cpPixel, out cpPixelOut);
                // Order matters here: the paper transform runs first, and the draft lightening is
                // then applied to its output rather than to the original pixel.
                this.ApplyFastDarkScreen(this.PrintQualityTransform, cpPixelOut, out cpPixelOut);
                maskPixels2[i] = cpPixelOut.Blue;
                maskPixels2[i + 1] = cpPixelOut.Green;
                maskPixels2[i + 2] = cpPixelOut.Red;
            }

            BitmapSource converted = BitmapSource.Create(srcImage.PixelWidth, srcImage.PixelHeight, srcImage.DpiX, srcImage.DpiY, srcImage.Format, null, maskPixels2, stride);
            return converted;
        }

        #endregion

        #region Preferred Paper Transforms
        /// <summary>
        /// Applies the preferred paper transform on the colour palette
        /// </summary>
        /// <param name="colorTransform">Original colour transfom</param>
        /// <param name="cp">colour palette member</param>
        /// <param name="cpOut">The output colour palette member</param>
        private void ApplyPreferredPaper(ColorTransform colorTransform, RgbColor cp, out RgbColor cpOut)
        {
            // Gray pixels and unmatched transforms, such as ColorDevice, pass through unchanged.
            RgbColor cpOutput = cp;
            if (this.IsColor(cp))
            {
                switch (colorTransform)
                {
                    case ColorTransform.Newspaper:
                        this.TransformCPToNewspaper(cp, out cpOutput);
                        break;
                    case ColorTransform.MicrofilmPaper:
                        this.TransformCPToMicrofilmPaper(cp, out cpOutput);
                        break;
                    case ColorTransform.BlueSketchPaper:
                        this.TransformCpToBlueOrGreenPaper(cp, out cpOutput);
                        break;
                    case ColorTransform.RedBluePaper:
                        this.TransformCpToRedBluePaper(cp, out cpOutput);
                        break;
                    case ColorTransform.RedGreenPaper:
                        this.TransformCpToRedGreenPaper(cp, out cpOutput);
                        break;
                    case ColorTransform.BlueGreenPaper:
                        this.TransformCpToBlueGreenPaper(cp, out cpOutput);
                        break;
                }
            }

            cpOut = cpOutput;
        }

        /// <summary>
        /// Converts the colour palette to equivalent Newspaper paper type
        /// </summary>
        /// <param name="cp">Colour Palette Member</param>
        /// <param name="cpOutput">Output colour palette member</param>
        private void TransformCPToNewspaper(RgbColor cp, out RgbColor cpOutput)
        {
            // Paper colour is red. The colour part of the pixel (channel sum minus gray) is added
            // to red; whatever exceeds 255 is split evenly onto green and blue. Example:
            // (255,200,0) has gray 0 and sum 455, giving R255, G100, B100. Another: (200,120,80)
            // has sum 160 and gray 80; the total of 240 fits, giving R240, G80, B80.
            cpOutput = default(RgbColor);
            cpOutput.Blue = 0;
            cpOutput.Red = 0;
            cpOutput.Green = 0;

            RgbColor cpGray = this.RemovedGrayOfCP(cp);
            int sumOfColorCp = cpGray.Green + cpGray.Blue + cpGray.Red;
            byte intensityOfGray = this.GetIntensityOfGray(cp);
            cpOutput.Green = sumOfColorCp + intensityOfGray > 0xff ? (byte)(intensityOfGray + ((sumOfColorCp + intensityOfGray) - 0xff) / 2) : (byte)intensityOfGray;
            cpOutput.Blue = sumOfColorCp + intensityOfGray > 0xff ? (byte)(intensityOfGray + ((sumOfColorCp + intensityOfGray) - 0xff) / 2) : (byte)intensityOfGray;
            cpOutput.Red = sumOfColorCp + intensityOfGray > 0xff ? (byte)0xFF : (byte)(sumOfColorCp + intensityOfGray);
        }

        /// <summary>
        /// Converts the RGB to WRB for colour palette CP
        /// </summary>
        /// <param name="cp">colour palette member</param>
        /// <param name="cpOutput">Output colour palette C member</param>
        private void TransformCPToMicrofilmPaper(RgbColor cp, out RgbColor cpOutput)
        {
            // Same rule as the newspaper transform, but the colour part goes to green, and red and
            // blue take the overflow share.
            cpOutput = default(RgbColor);
            cpOutput.Blue = 0;
            cpOutput.Red = 0;
            cpOutput.Green = 0;

            RgbColor cpGray = this.RemovedGrayOfCP(cp);
            int sumOfColorCp = cpGray.Green + cpGray.Blue + cpGray.Red;
            byte intensityOfGray = this.GetIntensityOfGray(cp);
            cpOutput.Red = sumOfColorCp + intensityOfGray > 0xff ? (byte)(intensityOfGray + ((sumOfColorCp + intensityOfGray) - 0xff) / 2) : (byte)intensityOfGray;
            cpOutput.Blue = sumOfColorCp + intensityOfGray > 0xff ? (byte)(intensityOfGray + ((sumOfColorCp + intensityOfGray) - 0xff) / 2) : (byte)intensityOfGray;
            cpOutput.Green = sumOfColorCp + intensityOfGray > 0xff ? (byte)0xFF : (byte)(sumOfColorCp + intensityOfGray);
        }

        /// <summary>
        /// Converts the RGB to WGB for colour palette CP.
        /// </summary>
        /// <param name="cp">colour palette member</param>
        /// <param name="cpOutput">Output colour palette C member</param>
        private void TransformCpToBlueOrGreenPaper(RgbColor cp, out RgbColor cpOutput)
        {
            // Same rule again, with the colour part going to blue, and red and green taking the
            // overflow share.
            cpOutput = default(RgbColor);
            cpOutput.Blue = 0;
            cpOutput.Red = 0;
            cpOutput.Green = 0;

            RgbColor cpGray = this.RemovedGrayOfCP(cp);
            int sumOfColorCp = cpGray.Green + cpGray.Blue + cpGray.Red;
            byte intensityOfGray = this.GetIntensityOfGray(cp);
            cpOutput.Red = sumOfColorCp + intensityOfGray > 0xff ? (byte)(intensityOfGray + ((sumOfColorCp + intensityOfGray) - 0xff) / 2) : (byte)intensityOfGray;
            cpOutput.Green = sumOfColorCp + intensityOfGray > 0xff ? (byte)(intensityOfGray + ((sumOfColorCp + intensityOfGray) - 0xff) / 2) : (byte)intensityOfGray;
            cpOutput.Blue = sumOfColorCp + intensityOfGray > 0xff ? (byte)0xFF : (byte)(sumOfColorCp + intensityOfGray);
        }

        /// <summary>
        /// Converts the RGB to RWW for colour palette CP
        /// </summary>
        /// <param name="cp">colour palette member</param>
        /// <param name="cpOutput">Output colour palette C member</param>
        private void TransformCpToRedBluePaper(RgbColor cp, out RgbColor cpOutput)
        {
            // Green and blue receive half the colour sum plus gray. Red stays at gray while that
            // value is below 255. Otherwise red becomes gray plus the full overflow. All values
            // are computed as int and cast to byte, which keeps only the low 8 bits. Example:
            // (200,120,80) has sum 160, and 80+80=160, giving R80, G160, B160.
            cpOutput = default(RgbColor);
            cpOutput.Blue = 0;
            cpOutput.Red = 0;
            cpOutput.Green = 0;

            RgbColor cpGray = this.RemovedGrayOfCP(cp);
            int sumOfColorCp = cpGray.Green + cpGray.Blue + cpGray.Red;
            byte intensityOfGray = this.GetIntensityOfGray(cp);
            cpOutput.Red = sumOfColorCp / 2 + intensityOfGray < 0xff ? (byte)(intensityOfGray) : (byte)(intensityOfGray + ((sumOfColorCp + intensityOfGray) - 0xff));
            cpOutput.Green = (byte)(sumOfColorCp / 2 + intensityOfGray);
            cpOutput.Blue = (byte)(sumOfColorCp / 2 + intensityOfGray);
        }

        /// <summary>
        /// Converts the RGB to WRW for colour palette CP
        /// </summary>
        /// <param name="cp">colour palette member</param>
        /// <param name="cpOutput">Output colour palette C member</param>
        private void TransformCpToRedGreenPaper(RgbColor cp, out RgbColor cpOutput)
        {
            // Same rule as the red-blue transform, with green as the channel that stays at gray.
            cpOutput = default(RgbColor);
            cpOutput.Blue = 0;
            cpOutput.Red = 0;
            cpOutput.Green = 0;

            RgbColor cpGray = this.RemovedGrayOfCP(cp);
            int sumOfColorCp = cpGray.Green + cpGray.Blue + cpGray.Red;
            byte intensityOfGray = this.GetIntensityOfGray(cp);
            cpOutput.Green = sumOfColorCp / 2 + intensityOfGray < 0xff ? (byte)(intensityOfGray) : (byte)(intensityOfGray + ((sumOfColorCp + intensityOfGray) - 0xff));
            cpOutput.Red = (byte)(sumOfColorCp / 2 + intensityOfGray);
            cpOutput.Blue = (byte)(sumOfColorCp / 2 + intensityOfGray);
        }

        /// <summary>
        /// Converts the RGB to WWB for colour palette CP
        /// </summary>
        /// <param name="cp">colour palette member</param>
        /// <param name="cpOutput">Output colour palette C member</param>
        private void TransformCpToBlueGreenPaper(RgbColor cp, out RgbColor cpOutput)
        {
            // Same rule as the red-blue transform, with blue as the channel that stays at gray.
            cpOutput = default(RgbColor);
            cpOutput.Blue = 0;
            cpOutput.Red = 0;
            cpOutput.Green = 0;

            RgbColor cpGray = this.RemovedGrayOfCP(cp);
            int sumOfColorCp = cpGray.Green + cpGray.Blue + cpGray.Red;
            byte intensityOfGray = this.GetIntensityOfGray(cp);
            cpOutput.Blue = sumOfColorCp / 2 + intensityOfGray < 0xff ? (byte)(intensityOfGray) : (byte)(intensityOfGray + ((sumOfColorCp + intensityOfGray) - 0xff));
            cpOutput.Red = (byte)(sumOfColorCp / 2 + intensityOfGray);
            cpOutput.Green = (byte)(sumOfColorCp / 2 + intensityOfGray);
        }

        /// <summary>
        /// Converts the RGB to KKK for colour palette CP
        /// </summary>
        /// <param name="cp">colour palette member</param>
        /// <param name="cpOutput">Output colour palette C member</param>
        private void TransformCpToGray(RgbColor cp, out RgbColor cpOutput)
        {
            cpOutput = default(RgbColor);
            cpOutput.Blue = 0;
            cpOutput.Red = 0;
            cpOutput.Green = 0;

            // Halves each channel's distance to white, so every pixel gets lighter. Example: 0
            // becomes 127, 100 becomes 177, and 255 stays 255.
            cpOutput.Blue = (byte)(cp.Blue + (0xFF - cp.Blue) / 2);
            cpOutput.Red = (byte)(cp.Red + (0xFF - cp.Red) / 2);
            cpOutput.Green = (byte)(cp.Green + (0xFF - cp.Green) / 2);
        }
        #endregion

        /// <summary>
        /// Applies the fast dark screen to the colour palette member
        /// </summary>
        /// <param name="printQualityTransform">Quality of print</param>
        /// <param name="cp">Original colour palette</param>
        /// <param name="cpOutput">Transfored colour palette member</param>
        private void ApplyFastDarkScreen(PrintQualityTransform printQualityTransform, RgbColor cp, out RgbColor cpOutput)
        {
            // Only FastDarkScreen changes the pixel. Any other quality value returns the input as
            // is.
            RgbColor cpOut = cp;
            PrintQualityTransform printQualityTransforms = printQualityTransform;
            switch (printQualityTransforms)
            {
                case PrintQualityTransform.FastDarkScreen:
                    this.TransformCpToGray(cp, out cpOut);
                    break;
            }

            cpOutput = cpOut;
        }
    }
}
