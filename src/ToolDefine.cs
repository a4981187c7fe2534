using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMPIntroduction 
{
    /// <summary>
    /// These identifiers are matched by value inside the framework, so changing a string detaches
    /// saved models from this library.
    /// </summary>
    public class ToolDefine
    {
        //--ライブラリ/モデル名称，種類識別子名称--
        /// <summary>
        /// ライブラリ名称
        /// </summary>  
        public readonly static HySID TOOL_LIB =
            new HySID("CommonMPIntroduction.RunoffGenerationModel.Factory");

        /// <summary>
        /// 作成するライブラリのプロパティボックス作成用ライブラリ名称
        /// </summary>  
        public static HySID PROPERTY_SCREEN_FACTORY_LIB_ID =
            new HySID("CommonMPIntroduction.RunoffGenerationModel.OriginalFactory");

        /// <summary>
        /// モデル種類識別子
        /// この値は，自分で作成するモデルが変更される度に，
        /// 変更が必要になる．この値がフレームワーク内で設定されているモデルの
        /// 種類識別子と一致しなければならない．
        /// </summary> 
        public readonly static HySObjectKind GENERATE_DATA_KIND =
            new HySObjectKind("CommonMPIntroduction.RunoffGenerationModel");

        /// <summary>
        /// モデル名称
        /// </summary> 
        public readonly static HySString GENERATE_DATA_NAME = new HySString(
                                                            "CommonMP入門：模擬流量発生モデル");
        //--ID名称--
        /// <summary>
        /// データ出力ポートの出次元配列サイズキー名称
        /// ※シリアル結合モデルの場合：出力系列数のキー
        ///  並列結合モデルの場合：　　出力指定セルのキー
        /// </summary> 
        public readonly static HySID OUT_PATTERN_BOTTOM = new HySID("BottomOut");

        /// <summary>
        /// データ出力ポートの出次元配列サイズキー名称
        /// ※シリアル結合モデルの場合：出力系列数のキー
        ///  並列結合モデルの場合：　　出力指定セルのキー
        /// </summary> 
        public readonly static HySID OUT_PATTERN_SECOND = new HySID("SecondOut");

        /// <summary>
        /// 入力ポートの出力次元配列サイズキー名称
        /// </summary> 
        public readonly static HySID IN_OUT_PATTERN_ANY =
            new HySID("ANY");

        /// <summary>
        /// 入力ポートの出力次元配列サイズキー名称
        /// </summary> 
        public readonly static HySID IN_OUT_PATTERN_2D =
            new HySID("ANY2D");

        /// <summary>
        /// 入力ポートの出力次元配列サイズキー名称
        /// </summary> 
        public readonly static HySID INPUT_1 =
            new HySID("Input1");

        /// <summary>
        /// 入力ポートの出力次元配列サイズキー名称
        /// </summary> 
        public readonly static HySID INPUT_2 =
            new HySID("Input2");
    }
}
