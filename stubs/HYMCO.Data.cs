// A stand-in for the host framework's HYMCO data types, written from what src/ calls; not the host itself.
using System;
using System.Collections.Generic;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYMCO.Interface;
using CommonMP.HYMCO.Interface.Data;

namespace CommonMP.HYMCO.Interface
{
    /// <summary>プロパティ値の型</summary>
    public enum ValKind
    {
        doubleType
    }
}

namespace CommonMP.HYMCO.Interface.McDefine
{
    /// <summary>モデルライブラリの区分と分類</summary>
    public static class McModelLibraryDefine
    {
        public static readonly HySObjectKind DIVISION_CALCULATION_MODEL = new HySObjectKind("DIVISION_CALCULATION_MODEL");
        public static readonly HySObjectKind MODEL_CLASSIFICATION_CAL_RIVER = new HySObjectKind("MODEL_CLASSIFICATION_CAL_RIVER");
    }

    /// <summary>伝送情報パターンの種類</summary>
    public static class McTranInfoDefine
    {
        public static readonly HySObjectKind SINGLE_CELL_SERIAL = new HySObjectKind("SINGLE_CELL_SERIAL");
    }
}

namespace CommonMP.HYMCO.Interface.Data
{
    /// <summary>
    /// モデル内部の計算情報
    /// </summary>
    [Serializable]
    public abstract class McCalInfo
    {
        public abstract McCalInfo Clone();

        public abstract bool CopyInfo(McCalInfo csOrgInfo);
    }

    /// <summary>プロパティ・初期値情報の基底</summary>
    public abstract class McPropertyInfoRoot
    {
    }

    /// <summary>モデルのプロパティ</summary>
    public interface McCellModelPropertyIF
    {
    }

    /// <summary>下流要素がセルデータを受け取る側</summary>
    public interface McReceiveCellDataIF
    {
        HySCellData[] GetReceiveCellD1();
    }

    /// <summary>モデルがセルデータを送る側</summary>
    public interface McSendCellDataIF
    {
        /// <returns>次元数</returns>
        long GetDimension(ref long lX, ref long lY, ref long lNaviID, ref long lVarNum);

        HySID GetLowerElementID();

        /// <returns>書き込む１次元のセルデータ</returns>
        HySCellData[] PrepareSendCellD1();
    }
}

namespace CommonMP.HYMCO.CoreImpl.Data
{
    /// <summary>初期値情報．ライブラリ識別子と種類は，この代用品では持たない</summary>
    public class McInitialInfo : McPropertyInfoRoot
    {
        public McInitialInfo(HySID csLibraryID, HySObjectKind csModelKind) { }
    }

    /// <summary>
    /// 伝送情報パターン：送受信するセルデータの特性
    /// </summary>
    public class McTranInfoPattern
    {
        HySDataCharacteristicInCell m_csCellData;

        public HySDataCharacteristicInCell CreateCellDataCharacteristic(long lVarNum)
        {
            return new HySDataCharacteristicInCell(lVarNum);
        }

        public void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellData) { m_csCellData = csCellData; }

        public HySDataCharacteristicInCell GetCellDataCharacteristic() { return m_csCellData; }
    }

    /// <summary>
    /// モデルのプロパティシート：計算間隔，キーごとの値，送信パターン．
    /// ライブラリ識別子，種類，表示名と型は，画面を持たないこの代用品では持たない
    /// </summary>
    public class McCellModelPropertyInfo : McPropertyInfoRoot, McCellModelPropertyIF
    {
        double m_dStepTime;
        readonly HashSet<string> m_csInfoKey = new HashSet<string>();
        readonly Dictionary<string, double> m_csInfoValue = new Dictionary<string, double>();
        readonly List<McTranInfoPattern> m_csSendPatternList = new List<McTranInfoPattern>();

        public McCellModelPropertyInfo(HySID csLibraryID, HySObjectKind csModelKind) { }

        /// <param name="dStepTime">計算間隔（秒）</param>
        public void SetStepTime(double dStepTime) { m_dStepTime = dStepTime; }

        public double GetStepTime() { return m_dStepTime; }

        /// <summary>キーを宣言する</summary>
        public void AddInfoType(string csKey, string csLabel, ValKind eKind) { m_csInfoKey.Add(csKey); }

        /// <returns>宣言されたキーならtrue．それ以外は値を設定せずfalse</returns>
        public bool SetInfo(string csKey, double dValue)
        {
            if (!m_csInfoKey.Contains(csKey)) { return false; }
            m_csInfoValue[csKey] = dValue;
            return true;
        }

        /// <returns>値があればtrue．無ければdValueをそのままにしてfalse</returns>
        public bool GetInfo(string csKey, ref double dValue)
        {
            double dFound;
            if (!m_csInfoValue.TryGetValue(csKey, out dFound)) { return false; }
            dValue = dFound;
            return true;
        }

        public McTranInfoPattern CreateTranInforPattern(HySID csID, HySObjectKind csPatternKind, string csLabel)
        {
            return new McTranInfoPattern();
        }

        public void AddSendPattern(McTranInfoPattern csPattern) { m_csSendPatternList.Add(csPattern); }

        public List<McTranInfoPattern> GetSendPatternList() { return m_csSendPatternList; }
    }

    /// <summary>
    /// 提供するモデルの情報
    /// </summary>
    public class McModelInfo
    {
        readonly HySObjectKind m_csModelKind;
        readonly HySString m_csModelName;
        string m_csVersion;

        /// <summary>ライブラリ識別子，区分，分類は，この代用品では持たない</summary>
        public McModelInfo(HySID csFactoryID, HySObjectKind csDivision, HySObjectKind csClassification
                            , HySObjectKind csModelKind, HySString csModelName)
        {
            m_csModelKind = csModelKind;
            m_csModelName = csModelName;
        }

        public HySObjectKind GetModelKind() { return m_csModelKind; }

        public HySString GetModelName() { return m_csModelName; }

        public void SetVersionInf(string csVersion) { m_csVersion = csVersion; }

        public string GetVersionInf() { return m_csVersion; }

        // 概要，作成者，アイコン，マニュアルは，画面を持たないこの代用品では持たない
        public void SetSummaryInf(string csSummary) { }

        public void SetCreatorInf(string csCreator) { }

        public void SetIconName(string csIconName) { }

        public void SetManualFileName(string csManualFileName) { }
    }

    /// <summary>
    /// 接続チェックのエラーと警告（要素ID付きの文）
    /// </summary>
    public class McStructErrorInfo
    {
        readonly List<string> m_csErrorList = new List<string>();
        readonly List<string> m_csWarningList = new List<string>();

        public void AddCheckErrorData(HySID csID, HySObjectKind csModelKind, string csMessage)
        {
            m_csErrorList.Add(csID + " (" + csModelKind + "): " + csMessage);
        }

        public void AddCheckWarningData(HySID csID, HySObjectKind csModelKind, string csMessage)
        {
            m_csWarningList.Add(csID + " (" + csModelKind + "): " + csMessage);
        }

        public List<string> GetErrorList() { return m_csErrorList; }

        public List<string> GetWarningList() { return m_csWarningList; }
    }

    /// <summary>
    /// 要素間の接続：上流のモデルが送信側として書き込み，下流要素が受信側として読む．
    /// １次元のセル列で，セルごとに同じ数の変数を持つ
    /// </summary>
    public class McCellDataConnection : McSendCellDataIF, McReceiveCellDataIF
    {
        readonly HySID m_csLowerElementID;
        readonly long m_lVarNum;
        readonly HySCellData[] m_csCellData;

        public McCellDataConnection(HySID csLowerElementID, long lCellNum, long lVarNum)
        {
            m_csLowerElementID = csLowerElementID;
            m_lVarNum = lVarNum;
            m_csCellData = new HySCellData[lCellNum];
            for (long i = 0; i < lCellNum; i++) { m_csCellData[i] = new HySCellData(lVarNum); }
        }

        public long GetDimension(ref long lX, ref long lY, ref long lNaviID, ref long lVarNum)
        {
            lX = m_csCellData.Length;
            lY = 1;
            lNaviID = 0;
            lVarNum = m_lVarNum;
            return 1;
        }

        public HySID GetLowerElementID() { return m_csLowerElementID; }

        public HySCellData[] PrepareSendCellD1() { return m_csCellData; }

        public HySCellData[] GetReceiveCellD1() { return m_csCellData; }
    }
}
