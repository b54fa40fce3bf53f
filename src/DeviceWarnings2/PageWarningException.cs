namespace DeviceWarnings2
{
    using System;

    /// <summary>
    /// Class PageWarningException
    /// </summary>
    internal class PageWarningException : Exception
    {
        /// <summary>
        /// Gets or sets the exception warning
        /// </summary>
        /// <value>The warning</value>
        public MediaSizeCheckResult Warning
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Page being processed when the exception is thrown.
        /// </summary>
        /// <value>The pageNumber</value>
        public uint PageNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageWarningException" /> class.
        /// </summary>
        /// <param name="warning">The warning.</param>
        /// <param name="pageNum">The page num.</param>
        public PageWarningException(
            MediaSizeCheckResult warning, 
            uint pageNum)
        {
            // Both values are set only here; the private setters keep them fixed after the
            // exception is built.
            this.Warning = warning;
            this.PageNumber = pageNum;
       }
    }
}
