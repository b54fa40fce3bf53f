using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using WELTAREL.PrinterLib.Utilities;

namespace WELTAREL.PrinterLib.Customize
{
    /// <summary>
    /// 印刷プレビュー画像ファイルのバージョンの情報を生成するクラス
    /// </summary>
    public class PrvVersionFactory
    {
        private static string prvVersionFilePath = "";

        private static PrintPreview printPreview;

        /// <summary>
        /// デフォルトでprv_cst.xmlファイルパスを格納する
        /// </summary>
        public static void InitializePrvVersionDataDefault()
        {
            string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(codeBase);
            string path = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));

            // 印刷プレビュー画像のファイルパスを取得する
            prvVersionFilePath = Path.Combine(path, WELTAREL.PrinterLib.Properties.Resources.FILE_BACKGROUND_IMAGE_VERSION);

            // ファイルが存在するかの判定を行う
            if (File.Exists(prvVersionFilePath))
            {
                ExtractPrvVersionData();
            }
        }

        /// <summary>
        /// prv_cst.xmlファイルパスを格納する
        /// </summary>
        /// <param name="prvVersionFilePath">印刷プレビュー画像のバージョンの情報を含むファイルのファイルパス</param>
        public static void InitializePrvVersionData(string prvVersionFilePath)
        {
            PrvVersionFactory.prvVersionFilePath = prvVersionFilePath;

            // ファイルが存在するかの判定を行う
            if (File.Exists(prvVersionFilePath))
            {
                ExtractPrvVersionData();
            }
        }

        /// <summary>
        /// Prv_Cstファイル内からデータ抽出を行う
        /// </summary>
        private static void ExtractPrvVersionData()
        {
            // prv_cst.xmlファイルの取得を行う
            ICustomizeReader reader = CustomizePackage.GetReader(prvVersionFilePath);

            DeserializePrvVersionData(reader.Stream);
        }

        private static void DeserializePrvVersionData(Stream stream)
        {
            // 外部エンティティを解決しない
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;

            // PrintPreviewオブジェクトのインスタンス化
            XmlSerializer serializer = new XmlSerializer(typeof(PrintPreview));
            printPreview = (PrintPreview)serializer.Deserialize(XmlReader.Create(stream, settings));
            stream.Seek(0, SeekOrigin.Begin);
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(stream);
        }

        /// <summary>
        /// 印刷プレビュー画像のバージョンの情報を生成して返却する
        /// </summary>
        /// <returns>印刷プレビュー画像のバージョンの情報を保持したオブジェクト</returns>
        public static PrintPreview GetPrvVersionData()
        {
            return printPreview;
        }
    }

    /// <summary>
    /// prv_cst.xmlファイルの根タグ要素クラス
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class PrvCst
    {
        /// <summary>
        /// 子タグ オブジェクトを取得/設定する
        /// </summary>
        private object settingsField;

        /// <summary>
        /// 属性 バージョンを取得/設定する
        /// </summary>
        private string versionField;

        /// <summary>
        /// 子タグ Conditionsを取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Condition", IsNullable=false)]
        public Condition[] Conditions
        {
            get;
            set;
        }

        /// <summary>
        /// 子タグ Settingsを取得/設定する
        /// </summary>
        public object Settings
        {
            get
            {
                return this.settingsField;
            }
            set
            {
                this.settingsField = value;
            }
        }
        

        /// <summary>
        /// 属性 Versionを取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }

    /// <summary>
    /// Conditionsタグ下にあるConditionタグ要素クラス
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public struct Condition
    {

        /// <summary>
        /// valueの取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("value")]
        public string value
        {
            get;
            set;
        }

        /// <summary>
        /// Caution クラスのインスタンス
        /// </summary>
        public Caution Caution
        {
            get;
            set;
        }

        /// <summary>
        /// Action クラスのインスタンス
        /// </summary>
        public Action Action
        {
            get;
            set;
        }
    }

    /// <summary>
    /// prv_cst.xmlファイルのCautionタグ要素クラス
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public struct Caution
    {

        /// <summary>
        /// detailを取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("detail")]
        public string detail
        {
            get;
            set;
        }

        /// <summary>
        /// settingの取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("setting")]
        public string setting
        {
            get;
            set;
        }

        /// <summary>
        /// conditionの取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("condition")]
        public string condition
        {
            get;
            set;
        }

        /// <summary>
        /// resultの取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("result")]
        public string result
        {
            get;
            set;
        }
    }

    /// <summary>
    /// prv_cst.xmlファイルのActionタグ要素クラス
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public struct Action
    {

        /// <summary>
        /// functionを取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("function")]
        public string function
        {
            get;
            set;
        }

        /// <summary>
        /// valueを取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("value")]
        public string value
        {
            get;
            set;
        }

        /// <summary>
        /// targetを取得/設定する
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("target")]
        public string target
        {
            get;
            set;
        }
    }
}
