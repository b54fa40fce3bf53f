namespace WELTAREL.PrinterLib.Customize
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public struct PaperDefinitions {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PaperSize", IsNullable=false)]
        public PaperSize[] PaperSizes {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PaperSizeRange", IsNullable=false)]
        public PaperSizeRange[] PaperSizeRanges {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PaperType", IsNullable=false)]
        public PaperType[] PaperTypes {
            get;
            set;
        }
        
        /// <summary>
        /// PaperSize情報を取得する
        /// </summary>
        /// <param name="paperSizeId">取得するPaperSize情報のID</param>
        /// <returns>指定したPaperSize情報</returns>
        public PaperSize GetPaperSize(string paperSizeId)
        {
            foreach (PaperSize size in PaperSizes)
            {
                if (paperSizeId.Equals(size.Id))
                {
                    return size;
                }
            }
            throw new System.ArgumentException(paperSizeId + "は存在しません");
        }
        
        /// <summary>
        /// MediaType情報を取得する
        /// </summary>
        /// <param name="paperTypeId">取得するMediaType情報のID</param>
        /// <returns>指定したMediaType情報</returns>
        public PaperType GetPaperType(string paperTypeId)
        {
            foreach (PaperType type in PaperTypes)
            {
                if (paperTypeId.Equals(type.Id))
                {
                    return type;
                }
            }
            throw new System.ArgumentException(paperTypeId + "は存在しません");
        }
        
        /// <summary>
        /// PaperSizeRange情報を取得する
        /// </summary>
        /// <param name="paperSizeId">取得するPaperSizeRange情報のID</param>
        /// <returns>指定したPaperSizeRange情報</returns>
        public PaperSizeRange GetPaperSizeRange(string paperSizeId)
        {
            foreach (PaperSizeRange size in PaperSizeRanges)
            {
                if (paperSizeId.Equals(size.Id))
                {
                    return size;
                }
            }
            throw new System.ArgumentException(paperSizeId + "は存在しません");
        }
        
        /// <summary>
        /// ExPRT上の用紙サイズIDを返す
        /// </summary>
        /// <param name="mediaSizeNamespace">内部文字列にあたる名前空間</param>
        /// <param name="mediaSizeName">内部文字列にあたる名称</param>
        /// <returns>generate.prtで指定したID</returns>
		public string GetPaperSizeID(string mediaSizeNamespace, string mediaSizeName) {
            System.Collections.Generic.List<PaperSize> paperSizes = new System.Collections.Generic.List<PaperSize>(this.PaperSizes);
            PaperSize paperSize = paperSizes.Find(delegate(PaperSize arg)
            {
                return arg.Namespace == mediaSizeNamespace &&
                       arg.PaperSizeName == mediaSizeName;
            });
			return paperSize.Id;
		}
        
    }
}
