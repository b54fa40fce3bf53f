/*
 * Reads and writes three paper-size features of a print ticket (input page, output page and half
 * page) between the XML ticket and a SybeTecData object. GetData fills the three page records in
 * turn and then picks the whole-size mode from the output page's option name; SetData writes the
 * three records back, each by clearing its feature and building a new one. Every page record
 * carries seven integers, a device name with its namespace and an option name, and the read and
 * write paths use the same property arrays by the same indexes so values round-trip.
 */
namespace PrintTicketLib.TalbeDex.PrintTicketHandler {
    using System.Collections.Generic;
    using System.Xml;

    using PrintTicketLib.TalbeDex.Schema;

    /// <summary>
    /// Each method works on the ticket passed to the constructor, through the feature helpers
    /// inherited from PTHandler.
    /// </summary>
    public class SybeTecPthndlr : PTHandler {
        #region Public methodes

        /// <summary>
        /// The ticket is handed to the base by reference, so reads and writes here act on the
        /// caller's XmlDocument.
        /// </summary>
        public SybeTecPthndlr(XmlDocument printTicket) : base(ref printTicket) {
        }

        /// PT에서 용지규격 정보 구함
        /// <summary>PT에서 용지규격 정보들 구함</summary>
        /// <param name="pPageMediaSizeData">PT에서 찾고자 하는 정보(용지 규격)</param>
        public void GetData(SybeTecData pPageMediaSizeData) {
            // A null argument makes the whole call do nothing, leaving the data object unread.
            if (pPageMediaSizeData != null) {
                //입력용지 규격 얻기
                GetInputPaperSize(pPageMediaSizeData);

                //출력용지 규격 얻기
                GetOutputPaperSize(pPageMediaSizeData);
				
                //2분할용지 규격 얻기
                GetHalfPaperSize(pPageMediaSizeData);

                // 전체 크기 설정여부 판단
                if (pPageMediaSizeData.outputPage.bstrName == SybeTecSchema.USE_PAPER_SIZE_NAME) {
                    // The output option name is only known after GetOutputPaperSize above, so
                    // these comparisons must stay after the three reads.
                    pPageMediaSizeData.DoUsePaperSize();
                } else if (pPageMediaSizeData.outputPage.bstrName == SybeTecSchema.PAPER_SIZE_TWICE_NAME) {
                    // Reached only when the output option name is not USE_PAPER_SIZE_NAME, so the
                    // two modes are never both set by this method.
                    pPageMediaSizeData.DoPaperSizeTwice();
                } else {
                    // Any other output option name, including an empty or missing one, clears both
                    // modes.
                    pPageMediaSizeData.ResetUsePaperSize();
                    pPageMediaSizeData.ResetPaperSizeTwice();
                }
            }
        }

        /// <summary>PT에서 입력용지 규격 구함</summary>
        /// <param name="pPageMediaSizeData">PT에서 찾고자 하는 정보(입력용지 규격)</param>
        public void GetInputPaperSize(SybeTecData pPageMediaSizeData) {
            // A null argument leaves every field untouched.
            if (pPageMediaSizeData != null) {
                // The seven integer reads use the EPageSizeProps values as indexes into
                // PAGESIZE_PROPS, the same indexes SetInputPaperSize writes with, so a value read
                // here lands in the field it was written from.
                GetDevmodeInt(SybeTecSchema.PAGESIZE_FEATURE, SybeTecSchema.PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeWidth], out pPageMediaSizeData.inputPage.pageWidth);
                GetDevmodeInt(SybeTecSchema.PAGESIZE_FEATURE, SybeTecSchema.PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeHeight], out pPageMediaSizeData.inputPage.pageHeight);
                GetDevmodeInt(SybeTecSchema.PAGESIZE_FEATURE, SybeTecSchema.PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeWidthDot], out pPageMediaSizeData.inputPage.pageWidthDot);
                GetDevmodeInt(SybeTecSchema.PAGESIZE_FEATURE, SybeTecSchema.PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeHeightDot], out pPageMediaSizeData.inputPage.pageHeightDot);
                GetDevmodeInt(SybeTecSchema.PAGESIZE_FEATURE, SybeTecSchema.PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizePrintableWidthDot], out pPageMediaSizeData.inputPage.printableWidthDot);
                GetDevmodeInt(SybeTecSchema.PAGESIZE_FEATURE, SybeTecSchema.PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizePrintableHeightDot], out pPageMediaSizeData.inputPage.printableHeightDot);
                GetDevmodeInt(SybeTecSchema.PAGESIZE_FEATURE, SybeTecSchema.PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeMarginDot], out pPageMediaSizeData.inputPage.pageMarginDot);
                // Entry 7 of the property array is the device name, stored after the seven integer
                // entries.
                GetDevmodeValue(SybeTecSchema.PAGESIZE_FEATURE, SybeTecSchema.PAGESIZE_PROPS[7], out pPageMediaSizeData.inputPage.bstrDevName);
                // The namespace enum and the namespace key are taken from the still-qualified
                // device name; StripNamespacePrefix must come after them, or the prefix they need
                // would already be gone.
                GetKeywordNamespaceEnumOfName(pPageMediaSizeData.inputPage.bstrDevName, out pPageMediaSizeData.inputPage.eNamespace);
                KeyValuePair<string, string> outSchemaName;
                // Only the namespace part (Key) of the split name is kept; the local part is left
                // to StripNamespacePrefix below.
                SplitQualifiedName(pPageMediaSizeData.inputPage.bstrDevName, out outSchemaName);
                pPageMediaSizeData.inputPage.bstrNamespace = outSchemaName.Key;
                StripNamespacePrefix(ref pPageMediaSizeData.inputPage.bstrDevName);
                // The option name is read last and is independent of the device name steps above.
                GetFeatureOptionValue(SybeTecSchema.PAGESIZE_FEATURE, out pPageMediaSizeData.inputPage.bstrName);
            }
        }

        /// <summary>PT에서 출력용지 규격 구함</summary>
        /// <param name="pPageMediaSizeData">PT에서 찾고자 하는 정보(출력용지 규격)</param>
        public void GetOutputPaperSize(SybeTecData pPageMediaSizeData) {
            // A null argument leaves every field untouched.
            if (pPageMediaSizeData != null) {
                // 출력용지 인터페이스 이름을 가진다.
                GetFeatureOptionValue(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, out pPageMediaSizeData.outputPage.bstrName);
                // Unlike the input page, the device name's namespace steps run only when
                // IsPageKMDevPTNameValid accepts it, so an unaccepted name keeps its prefix and
                // its namespace fields keep their earlier values.
                GetDevmodeValue(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, SybeTecSchema.OUTPUT_PAGESIZE_PROPS[7], out pPageMediaSizeData.outputPage.bstrDevName);
                if (pPageMediaSizeData.outputPage.IsPageKMDevPTNameValid()) {
                    GetKeywordNamespaceEnumOfName(pPageMediaSizeData.outputPage.bstrDevName, out pPageMediaSizeData.outputPage.eNamespace);
                    KeyValuePair<string, string> outSchemaName;
                    SplitQualifiedName(pPageMediaSizeData.outputPage.bstrDevName, out outSchemaName);
                    pPageMediaSizeData.outputPage.bstrNamespace = outSchemaName.Key;
                    StripNamespacePrefix(ref pPageMediaSizeData.outputPage.bstrDevName);
                }
                // The integers are read whatever the device name check gave, using the same
                // indexes SetOutputPaperSize writes with.
                GetDevmodeInt(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, SybeTecSchema.OUTPUT_PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeWidth], out pPageMediaSizeData.outputPage.pageWidth);
                GetDevmodeInt(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, SybeTecSchema.OUTPUT_PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeHeight], out pPageMediaSizeData.outputPage.pageHeight);
                GetDevmodeInt(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, SybeTecSchema.OUTPUT_PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeWidthDot], out pPageMediaSizeData.outputPage.pageWidthDot);
                GetDevmodeInt(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, SybeTecSchema.OUTPUT_PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeHeightDot], out pPageMediaSizeData.outputPage.pageHeightDot);
                GetDevmodeInt(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, SybeTecSchema.OUTPUT_PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizePrintableWidthDot], out pPageMediaSizeData.outputPage.printableWidthDot);
                GetDevmodeInt(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, SybeTecSchema.OUTPUT_PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizePrintableHeightDot], out pPageMediaSizeData.outputPage.printableHeightDot);
                GetDevmodeInt(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, SybeTecSchema.OUTPUT_PAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeMarginDot], out pPageMediaSizeData.outputPage.pageMarginDot);
            }
        }

        /// <summary>PT에서 반환용지 규격 구함</summary>
        /// <param name="pPageMediaSizeData">PT에서 찾고자 하는 정보(반환용지 규격)</param>
        public void GetHalfPaperSize(SybeTecData pPageMediaSizeData) {
            // A null argument leaves every field untouched.
            if (pPageMediaSizeData != null) {
                // 출력용지 인터페이스 이름을 가진다.
                GetFeatureOptionValue(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, out pPageMediaSizeData.halfPage.bstrName);
                // Same device name handling as the output page, except that no namespace key is
                // split out here, so halfPage.bstrNamespace is not filled by this method.
                GetDevmodeValue(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[7], out pPageMediaSizeData.halfPage.bstrDevName);
                if (pPageMediaSizeData.halfPage.IsPageKMDevPTNameValid()) {
                    GetKeywordNamespaceEnumOfName(pPageMediaSizeData.halfPage.bstrDevName, out pPageMediaSizeData.halfPage.eNamespace);
                    StripNamespacePrefix(ref pPageMediaSizeData.halfPage.bstrDevName);
                }

                // Integer reads use the same indexes SetHalfPaperSize writes with.
                GetDevmodeInt(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeWidth], out pPageMediaSizeData.halfPage.pageWidth);
                GetDevmodeInt(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeHeight], out pPageMediaSizeData.halfPage.pageHeight);
                GetDevmodeInt(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeWidthDot], out pPageMediaSizeData.halfPage.pageWidthDot);
                GetDevmodeInt(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeHeightDot], out pPageMediaSizeData.halfPage.pageHeightDot);
                GetDevmodeInt(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizePrintableWidthDot], out pPageMediaSizeData.halfPage.printableWidthDot);
                GetDevmodeInt(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizePrintableHeightDot], out pPageMediaSizeData.halfPage.printableHeightDot);
                GetDevmodeInt(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[(int)SybeTecSchema.EPageSizeProps.MediaSizeMarginDot], out pPageMediaSizeData.halfPage.pageMarginDot);
            }
        }

        /// <summary>PT에 현재의 용지 설정</summary>
        /// <param name="pPageMediaSizeData">PT에 반영할 정보</param>
        public void SetData(SybeTecData pPageMediaSizeData) {
            // A null argument writes nothing and deletes nothing.
            if (pPageMediaSizeData != null) {
                // The three features are written independently; each setter clears only its own
                // feature first.
                SetInputPaperSize(pPageMediaSizeData.inputPage);
                SetOutputPaperSize(pPageMediaSizeData.outputPage);
                SetHalfPaperSize(pPageMediaSizeData.halfPage);
            }
        }

        /// <summary>PT에 현재의 입력용지 설정</summary>
        /// <param name="pPageMediaSizeProps">PT에 반영할 정보(입력용지 규격)</param>
        public void SetInputPaperSize(SybeTecProp pPageMediaSizeProps) {
            //PT 설정 변경위한 기능명 구함.
            string FeatureKeyword = SybeTecSchema.PAGESIZE_FEATURE;

            // 기존 PT 설정 제거
            DeleteFeature(FeatureKeyword);

            // PT 설정 변경
            XmlElement FeatureElement = null;
            XmlElement PropertyElement = null;
            // One element slot per integer property, indexed like PsfValues.
            XmlElement[] PsfPropertyElements = new XmlElement[7];
            // The order here must match EPageSizeProps, because the loop below pairs PsfValues[i]
            // with PAGESIZE_PROPS[i] and GetInputPaperSize reads each field back by its enum name.
            int[] PsfValues = new int[7] 
            { 
              pPageMediaSizeProps.pageWidth
            , pPageMediaSizeProps.pageHeight
            , pPageMediaSizeProps.pageWidthDot
            , pPageMediaSizeProps.pageHeightDot
            , pPageMediaSizeProps.printableWidthDot
            , pPageMediaSizeProps.printableHeightDot
            , pPageMediaSizeProps.pageMarginDot
            };
            XmlElement DPElement = null;

            // The option name becomes the feature's option, and PropertyElement is where every
            // property below is appended.
            CreateDevmodeNamedFeature(SybeTecSchema.PAGESIZE_FEATURE, pPageMediaSizeProps.bstrName, out FeatureElement, 
                out PropertyElement);

            // The loop stops at PsfValues.Length, which is 7, so the device name entry at index 7
            // is never written as an integer here.
            for (SybeTecSchema.EPageSizeProps iPropID = SybeTecSchema.EPageSizeProps.MediaSizeWidth;
                (int)iPropID < PsfValues.Length; iPropID++) {
                // Each integer is wrapped in an element named after the matching PAGESIZE_PROPS
                // entry, e.g. index 1 pairs pageHeight with the height property name.
                CreateIntegerElement(SybeTecSchema.PAGESIZE_PROPS[(int)iPropID], PsfValues[(int)iPropID],
                    out PsfPropertyElements[(int)iPropID]);
                PropertyElement.AppendChild(PsfPropertyElements[(int)iPropID]);
            }

            // The device name property and the appending of the feature to the ticket both happen
            // only when the device name is non-empty; with an empty name the elements built above
            // are not added to the ticket.
            if (pPageMediaSizeProps.bstrDevName.Length > 0) {
                string wszDevelopKeyword = "";

                string keywordPrefix = null;
                // The string returned for the record's namespace enum is put in front of the bare
                // device name, e.g. "p:" and "A4" give "p:A4", reversing the prefix strip done
                // when reading.
                GetKeywordNamespaceUri(pPageMediaSizeProps.eNamespace, out keywordPrefix);
                wszDevelopKeyword += keywordPrefix;
                wszDevelopKeyword += pPageMediaSizeProps.bstrDevName;

                // Index 7 of the property array is the device name, written as a typed value
                // qualified with SCHEMA_QNAME.
                AppendTypedValue(SybeTecSchema.PAGESIZE_PROPS[7],
                    ElteVikTicketSchema.SCHEMA_QNAME, wszDevelopKeyword, out DPElement);
                PropertyElement.AppendChild(DPElement);

                // The finished feature is appended under the PrintTicket root element.
                AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, FeatureElement);
            }

        }

        /// <summary>PT에 현재의 출력용지 설정</summary>
        /// <param name="pPageMediaSizeProps">PT에 반영할 정보(출력용지 규격)</param>
        public void SetOutputPaperSize(SybeTecProp pPageMediaSizeProps) {
            // PT 설정 변경 위한 기능명 구함.
            string FeatureKeyword = SybeTecSchema.OUTPUT_PAGESIZE_FEATURE;

            // 기존 PT 설정 제거
            DeleteFeature(FeatureKeyword);

            // PT 설정 변경
            XmlElement FeatureElement = null;
            XmlElement PropertyElement = null;
            // Same layout as the input page: seven integer slots, with the device name going in
            // index 7 of OUTPUT_PAGESIZE_PROPS.
            XmlElement[] PsfPropertyElements = new XmlElement[7];
            // Order must match EPageSizeProps so GetOutputPaperSize reads each value back into the
            // same field.
            int[] PsfValues = new int[7] 
            { 
              pPageMediaSizeProps.pageWidth
            , pPageMediaSizeProps.pageHeight
            , pPageMediaSizeProps.pageWidthDot
            , pPageMediaSizeProps.pageHeightDot
            , pPageMediaSizeProps.printableWidthDot
            , pPageMediaSizeProps.printableHeightDot
            , pPageMediaSizeProps.pageMarginDot
            };
            XmlElement DPElement = null;

            // The option name written here is what GetData later compares against
            // USE_PAPER_SIZE_NAME and PAPER_SIZE_TWICE_NAME.
            CreateDevmodeNamedFeature(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE, pPageMediaSizeProps.bstrName, out FeatureElement, 
                out PropertyElement);

            for (SybeTecSchema.EPageSizeProps iPropID = SybeTecSchema.EPageSizeProps.MediaSizeWidth;
                  (int)iPropID < PsfValues.Length; iPropID++) {
                CreateIntegerElement(SybeTecSchema.OUTPUT_PAGESIZE_PROPS[(int)iPropID], PsfValues[(int)iPropID], out PsfPropertyElements[(int)iPropID]);
                PropertyElement.AppendChild(PsfPropertyElements[(int)iPropID]);
            }

            // As for the input page, the feature is appended to the ticket only when a device name
            // is present.
            if (pPageMediaSizeProps.bstrDevName.Length > 0) {
                string wszDevelopKeyword = "";

                string keywordPrefix = null;
                // Rebuilds the qualified name from the namespace enum and the bare device name,
                // matching the strip done in GetOutputPaperSize.
                GetKeywordNamespaceUri(pPageMediaSizeProps.eNamespace, out keywordPrefix);
                wszDevelopKeyword += keywordPrefix;
                wszDevelopKeyword += pPageMediaSizeProps.bstrDevName;

                AppendTypedValue(SybeTecSchema.OUTPUT_PAGESIZE_PROPS[7], 
                    ElteVikTicketSchema.SCHEMA_QNAME, wszDevelopKeyword, out DPElement);
                PropertyElement.AppendChild(DPElement);

                AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, FeatureElement);
            }
        }

        /// <summary>PT에 현재의 반환용지 설정</summary>
        /// <param name="pPageMediaSizeProps">PT에 반영할 정보(반환용지 규격)</param>
        public void SetHalfPaperSize(SybeTecProp pPageMediaSizeProps) {
            // PT 설정 변경 위한 기능명 구함.
            string FeatureKeyword = SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE;

            // 기존 PT 설정 제거
            DeleteFeature(FeatureKeyword);

            // PT 설정 변경
            XmlElement FeatureElement = null;
            XmlElement PropertyElement = null;
            // Same layout again, with OUTPUT_HALFPAGESIZE_PROPS supplying the element names.
            XmlElement[] PsfPropertyElements = new XmlElement[7];
            // Order must match EPageSizeProps so GetHalfPaperSize reads each value back into the
            // same field.
            int[] PsfValues = new int[7] 
            { 
              pPageMediaSizeProps.pageWidth
            , pPageMediaSizeProps.pageHeight
            , pPageMediaSizeProps.pageWidthDot
            , pPageMediaSizeProps.pageHeightDot
            , pPageMediaSizeProps.printableWidthDot
            , pPageMediaSizeProps.printableHeightDot
            , pPageMediaSizeProps.pageMarginDot
            };
            XmlElement DPElement = null;

            CreateDevmodeNamedFeature(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE, pPageMediaSizeProps.bstrName, out FeatureElement, 
                out PropertyElement);

            for (SybeTecSchema.EPageSizeProps iPropID = SybeTecSchema.EPageSizeProps.MediaSizeWidth;
                  (int)iPropID < PsfValues.Length; iPropID++) {
                CreateIntegerElement(SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[(int)iPropID], PsfValues[(int)iPropID], out PsfPropertyElements[(int)iPropID]);
                PropertyElement.AppendChild(PsfPropertyElements[(int)iPropID]);
            }

            // As for the other pages, the feature reaches the ticket only when a device name is
            // present.
            if (pPageMediaSizeProps.bstrDevName.Length > 0) {
                string wszDevelopKeyword = "";

                string keywordPrefix = null;
                // The prefix comes from eNamespace alone, since the half page record has no
                // namespace key filled when read.
                GetKeywordNamespaceUri(pPageMediaSizeProps.eNamespace, out keywordPrefix);
                wszDevelopKeyword += keywordPrefix;
                wszDevelopKeyword += pPageMediaSizeProps.bstrDevName;

                AppendTypedValue(SybeTecSchema.OUTPUT_HALFPAGESIZE_PROPS[7], 
                    ElteVikTicketSchema.SCHEMA_QNAME, wszDevelopKeyword, out DPElement);
                PropertyElement.AppendChild(DPElement);

                AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, FeatureElement);
            }
        }

        /// <summary>
        /// PT에 있는 용지 규격 설정 제거
        /// </summary>
        public void DeleteOutputPaperSize() {
            // Removes only the output page feature; the input and half page features stay.
            DeleteFeature(SybeTecSchema.OUTPUT_PAGESIZE_FEATURE);
        }

        /// <summary>
        /// PT에 있는 용지 규격 설정 제거
        /// </summary>
        public void DeleteHalfPaperSize() {
            // Removes only the half page feature.
            DeleteFeature(SybeTecSchema.OUTPUT_HALFPAGESIZE_FEATURE);
        }

        /// <summary>
        /// PT에 있는 용지 규격 설정 제거
        /// </summary>
        public void DeletePaperSize() {
            // Removes only the input page feature.
            DeleteFeature(SybeTecSchema.PAGESIZE_FEATURE);
        }

        /// <summary>
        /// PT에 있는 용지 설정 모두 제거
        /// </summary>
        public void DeleteData() {
            // Clears all three features, the same ones SetData writes, in the order input, output,
            // half.
            DeletePaperSize();
            DeleteOutputPaperSize();
            DeleteHalfPaperSize();
        }
        #endregion
    }
}
