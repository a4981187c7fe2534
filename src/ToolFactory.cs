/*
 * Registers the runoff model with the framework. The exported creator at the end returns a
 * ToolFactory, which builds the model, its calculation info, its property sheet and its
 * initial-info container. Every Create method compares the requested kind with
 * ToolDefine.GENERATE_DATA_KIND and returns null for any other kind. The two property-related
 * methods also return null when the library ID does not match this factory. The property sheet
 * defines the keys that GenerateHydrologyData.SetProperty reads and the single one-variable send
 * pattern that its SendConnectionCheck expects.
 */
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYMCO.Interface;
using CommonMP.HYMCO.Interface.Data;
using CommonMP.HYMCO.Interface.Model;
using CommonMP.HYMCO.Interface.McDefine;
using CommonMP.HYMCO.CoreImpl.Data;
using CommonMP.HYMCO.CoreImpl.Tool;

namespace CommonMPIntroduction
{
    /// <summary>
    /// 水理ライブラリのインスタンスを生成する
    /// </summary>
    public class ToolFactory : McBasicModelFactoryBase
    {
        /// <summary>
        /// ライブラリ識別子の生成
        /// </summary>
        /// <returns>ライブラリ識別子</returns>
        public override HySID CreateFactoryID()
        {
            // This ID is what EqualFactory compares incoming library IDs against in the property
            // methods below.
            return ToolDefine.TOOL_LIB;
        }


        /// <summary>
        /// モデルのインスタンスを生成
        /// </summary>
        /// <param name="csModelKind">クラス識別子</param>
        /// <returns>モデルのインスタンス</returns>
        public override McCalModel CreateCalModel(HySObjectKind csModelKind)
        {
            McCalModel csModel = null;
            // Only the one model kind is produced; an unknown kind leaves csModel null and the
            // caller receives null.
            if (csModelKind == ToolDefine.GENERATE_DATA_KIND)
            {
                csModel = new GenerateHydrologyData();
            }
            else
            {

            }
            return csModel;
        }



        /// <summary>
        /// モデル内部のデータを格納するためのデータクラスを生成
        /// </summary>
        /// <param name="csModelKind">クラス識別子</param>
        /// <returns>モデル内部のデータを格納するためのデータクラス</returns>
        public override McCalInfo CreateCalInfo(HySObjectKind csModelKind)
        {
            McCalInfo csInfo = null;
            // Creates the info object that GenerateHydrologyData.SetProperty later casts from
            // m_csCalInfo, so the two kinds must stay paired.
            if (csModelKind == ToolDefine.GENERATE_DATA_KIND)
            {
                csInfo = new GenerateHydrologyDataInfo();
            }
            else
            { 
            }

            return csInfo;
        }


        /// <summary>
        /// モデルのプロパティを格納するためのデータクラスを生成
        /// </summary>
        /// <param name="csLibraryID">使用されているライブラリ識別子</param>
        /// <param name="csModelKind">クラス識別子</param>
        /// <returns>モデルのプロパティを格納するためのデータクラス</returns>
        public override McCellModelPropertyIF CreateModelProperty(HySID csLibraryID
                                                                , HySObjectKind csModelKind)
        {
            // A request for another library is refused before any kind check.
            if (EqualFactory(csLibraryID) == false) { return null; }

            McCellModelPropertyInfo cCellMdlPropertyInfo = null;

            if (csModelKind == ToolDefine.GENERATE_DATA_KIND)
            {
                cCellMdlPropertyInfo = new McCellModelPropertyInfo(csLibraryID, csModelKind);

                // This step time is what SetProperty reads through GetStepTime.
                cCellMdlPropertyInfo.SetStepTime(60.0);//計算間隔にはインストール時指定値を適用

                // Each key pairs a display label with a double value; SetProperty looks values up
                // by these exact keys.
                cCellMdlPropertyInfo.AddInfoType("m_dQbasic", "基底流量", ValKind.doubleType);
                cCellMdlPropertyInfo.SetInfo("m_dQbasic", 50.0);

                cCellMdlPropertyInfo.AddInfoType("m_dQpeak", "ピーク流量", ValKind.doubleType);
                cCellMdlPropertyInfo.SetInfo("m_dQpeak", 2000.0);
                
                // Entered in hours; SetProperty multiplies it by 3600 to get the peak time in
                // seconds.
                cCellMdlPropertyInfo.AddInfoType("m_dTpeak", "ピーク生起時間(単位: hr)", ValKind.doubleType);
                cCellMdlPropertyInfo.SetInfo("m_dTpeak", 10.0);
                
                cCellMdlPropertyInfo.AddInfoType("m_dCpeak", "係数c", ValKind.doubleType);
                cCellMdlPropertyInfo.SetInfo("m_dCpeak", 10.0);

                McTranInfoPattern cPattern;
                // One serial single-cell output pattern under the BottomOut key is the only send
                // pattern the model offers.
                cPattern = cCellMdlPropertyInfo.CreateTranInforPattern(ToolDefine.OUT_PATTERN_BOTTOM
                                    , McTranInfoDefine.SINGLE_CELL_SERIAL, "データ出力")
                                                as McTranInfoPattern;

                // One data variable per cell, which satisfies the lVarNum check in
                // SendConnectionCheck and the slot DataFusion writes.
                HySDataCharacteristicInCell csCellDataClass = cPattern.CreateCellDataCharacteristic(1);//1データ自由度
                csCellDataClass.SetDataKind(0, "流量", HySDataKindDefine.QUANTITY_OF_WATER_FLOW, "m3/sec");//単位は適当に決めた
                cPattern.SetCellDataCharacteristic(csCellDataClass);

                // Without this registration the model would have no send port, which
                // SendConnectionCheck reports as a warning.
                cCellMdlPropertyInfo.AddSendPattern(cPattern);//送信データに設定
            }
            else
            {
            }

            return cCellMdlPropertyInfo;
        }


        /// <summary>
        /// モデルの初期値を格納するためのデータクラスを生成
        /// </summary>
        /// <param name="csLibraryID">使用されているライブラリ識別子</param>
        /// <param name="csModelKind">クラス識別子</param>
        /// <returns>モデルの初期値を格納するためのデータクラス</returns>
        public override McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID
                                                                , HySObjectKind csModelKind)
        {
            if (EqualFactory(csLibraryID) == false) { return null; }

            McInitialInfo csInitialInfo = null;

            if (csModelKind == ToolDefine.GENERATE_DATA_KIND)
            {
                // The initial-info container carries no entries here; Initialize only tests
                // whether it is non-null.
                csInitialInfo = new McInitialInfo(csLibraryID, csModelKind);
            }
            else
            {
            }

            return csInitialInfo;
        }


        /// <summary>
        /// 提供する計算モデルの情報を一覧リストで返す
        /// </summary>
        /// <returns>モデル情報一覧のリスト</returns>
        public override HySDataLinkedList GetCalModelInfoList()
        {
            McModelInfo csCalModel = null;

            // Describes the model as a river calculation model under this factory's ID and the
            // shared kind and name.
            csCalModel = new McModelInfo(GetFactoryID()
                                                            , McModelLibraryDefine.DIVISION_CALCULATION_MODEL
                                                            , McModelLibraryDefine.MODEL_CLASSIFICATION_CAL_RIVER
                                                            , ToolDefine.GENERATE_DATA_KIND
                                                            , ToolDefine.GENERATE_DATA_NAME);
            csCalModel.SetVersionInf("Ver1.3 March 11, 2011");
            csCalModel.SetSummaryInf("テスト用流量を発生する際に用いるモデル");
            csCalModel.SetCreatorInf("CommonMP入門：執筆者");
            csCalModel.SetIconName("DefaultModel");
            csCalModel.SetManualFileName(
                "..\\..\\Source\\HYMCO\\OptionImpl\\CommonMPIntroductionRunoffGenerationModel\\Modelmanual\\runoffGenerationModel.pdf");
            // Each call appends another entry to the inherited list and returns that same list.
            m_csCalModelInforList.AddLast(csCalModel);

            return m_csCalModelInforList;
        }
    }
}

namespace CommonMP.HYMCO._SYSTEM_
{
    /// <summary>
    /// フレームワークにライブラリ(McModelFactory)を供給する，
    /// 公開ファクトリ
    /// </summary>
    public class HYMCO_MODEL_FACTORY_CREATOR_IMPLE:
        HYMCO_MODEL_FACTORY_CREATOR
    {
        /// <summary>
        /// ライブラリを返す
        /// 
        /// 変更しない
        /// </summary>
        /// <returns>ライブラリのインスタンス</returns>
        public CommonMP.HYMCO.Interface.Model.McModelFactory CreateFactory()
        {
            // A new ToolFactory is created on every call.
            return new CommonMPIntroduction.ToolFactory();
        }
    }
}
