// A stand-in for the host framework's HYMCO model types, written from what src/ calls; not the host itself.
using System.Diagnostics;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYMCO.Interface.Data;
using CommonMP.HYMCO.Interface.Model;
using CommonMP.HYMCO.CoreImpl.Data;

namespace CommonMP.HYMCO.Interface.Model
{
    /// <summary>
    /// ホストが計算モデルを動かす呼び出し
    /// </summary>
    public interface McCalModel
    {
        void SetID(HySID csID);

        /// <summary>ファクトリのCreateCalInfoが作った計算情報を渡す（SetPropertyより先）</summary>
        void SetCalInfo(McCalInfo csCalInfo);

        bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo);

        /// <summary>受信側・送信側の接続を渡す</summary>
        void SetCellData(McReceiveCellDataIF[] csInputCellData, McSendCellDataIF[] csOutputCellData);

        /// <summary>受信・送信の両チェックを行い，両方通ればtrue</summary>
        bool ConnectionCheck(McStructErrorInfo csErrorInf);

        /// <summary>経過時間を０に戻し，初期値で初期化する</summary>
        bool InitializeModel(McPropertyInfoRoot csInitialData);

        /// <summary>１ステップ計算し，送信し，時刻を計算間隔だけ進める</summary>
        void CalculateStep();
    }

    /// <summary>
    /// ホストがライブラリのファクトリに行う呼び出し
    /// </summary>
    public interface McModelFactory
    {
        HySID GetFactoryID();

        HySDataLinkedList GetCalModelInfoList();

        McCalModel CreateCalModel(HySObjectKind csModelKind);

        McCalInfo CreateCalInfo(HySObjectKind csModelKind);

        McCellModelPropertyIF CreateModelProperty(HySID csLibraryID, HySObjectKind csModelKind);

        McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID, HySObjectKind csModelKind);
    }
}

namespace CommonMP.HYMCO._SYSTEM_
{
    /// <summary>ホストがライブラリを読み込む入口</summary>
    public interface HYMCO_MODEL_FACTORY_CREATOR
    {
        McModelFactory CreateFactory();
    }
}

namespace CommonMP.HYMCO.CoreImpl.Tool
{
    /// <summary>デバッグ出力</summary>
    public static class McLog
    {
        public static void DebugOut(HySTime csSimTime, HySID csID, string csClassName, string csMethodName, string csMessage)
        {
            Trace.WriteLine(csSimTime.TotalSec() + "s " + csID + " " + csClassName + "." + csMethodName + " " + csMessage);
        }
    }

    /// <summary>
    /// モデルファクトリの基底
    /// </summary>
    public abstract class McBasicModelFactoryBase : McModelFactory
    {
        protected HySDataLinkedList m_csCalModelInforList = new HySDataLinkedList();

        public abstract HySID CreateFactoryID();

        public abstract McCalModel CreateCalModel(HySObjectKind csModelKind);

        public abstract McCalInfo CreateCalInfo(HySObjectKind csModelKind);

        public abstract McCellModelPropertyIF CreateModelProperty(HySID csLibraryID, HySObjectKind csModelKind);

        public abstract McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID, HySObjectKind csModelKind);

        public abstract HySDataLinkedList GetCalModelInfoList();

        public HySID GetFactoryID() { return CreateFactoryID(); }

        public bool EqualFactory(HySID csLibraryID) { return GetFactoryID() == csLibraryID; }
    }

    /// <summary>
    /// 状態を持つ計算モデルの基底：ホストの呼び出しをモデルの各メソッドへ渡す
    /// </summary>
    public abstract class McStateCalModelBase : McCalModel
    {
        protected McCalInfo m_csCalInfo;
        protected HySTime m_csSimTime = new HySTime(0.0);
        protected HySTime m_csTotalPassingTime = new HySTime(0.0);
        protected HySTime m_csDltTime = new HySTime(0.0);
        protected long m_lOutputDataNum = 0;

        HySID m_csID;
        McReceiveCellDataIF[] m_csInputCellData = new McReceiveCellDataIF[0];
        McSendCellDataIF[] m_csOutputCellData = new McSendCellDataIF[0];

        public HySID GetID() { return m_csID; }

        public void SetID(HySID csID) { m_csID = csID; }

        public void SetCalInfo(McCalInfo csCalInfo) { m_csCalInfo = csCalInfo; }

        public void SetCellData(McReceiveCellDataIF[] csInputCellData, McSendCellDataIF[] csOutputCellData)
        {
            m_csInputCellData = csInputCellData;
            m_csOutputCellData = csOutputCellData;
            m_lOutputDataNum = csOutputCellData.Length;
        }

        public bool ConnectionCheck(McStructErrorInfo csErrorInf)
        {
            bool bReceive = ReceiveConnectionCheck(ref csErrorInf, m_csInputCellData.Length, m_csInputCellData);
            bool bSend = SendConnectionCheck(ref csErrorInf, m_lOutputDataNum, m_csOutputCellData);
            return bReceive && bSend;
        }

        public bool InitializeModel(McPropertyInfoRoot csInitialData)
        {
            m_csTotalPassingTime = new HySTime(0.0);
            return Initialize(ref csInitialData, m_csInputCellData.Length, ref m_csInputCellData);
        }

        public void CalculateStep()
        {
            Calculate(m_csInputCellData.Length, ref m_csInputCellData);
            DataFusion(m_lOutputDataNum, ref m_csOutputCellData);
            m_csSimTime = new HySTime(m_csSimTime.TotalSec() + m_csDltTime.TotalSec());
            m_csTotalPassingTime = new HySTime(m_csTotalPassingTime.TotalSec() + m_csDltTime.TotalSec());
        }

        public abstract bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo);

        public abstract bool SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo);

        protected abstract bool Initialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData);

        protected abstract bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData);

        protected abstract bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf, long lInputDataNum, McReceiveCellDataIF[] csInputCellData);

        protected abstract bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData);

        protected abstract long Calculate(long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData);

        protected abstract long DataFusion(long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData);
    }
}
