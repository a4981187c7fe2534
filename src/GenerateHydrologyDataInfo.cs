/*
 * Holds the runoff model's parameters (base flow, peak flow, peak time and exponent) and its
 * running state (latest outflow and tau), which GenerateHydrologyData reads and updates each step.
 * Clone creates a fresh instance and fills it through CopyInfo, so both copy the same set of
 * fields.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYMCO.Interface.Data;
using CommonMP.HYMCO.CoreImpl.Data;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMPIntroduction
{
    /// <summary>
    /// GenerateHydrologyDataクラスの計算情報を格納するデータクラス
    /// </summary>
    [Serializable()]
    class GenerateHydrologyDataInfo : McCalInfo
    {
        public double m_dQbasic = 200;                   //基底流量
        public double m_dQpeak = 2000;                   //ピーク流量
        public HySTime m_csTpeak = new HySTime(12L, 0L, 0L);  //ピーク時刻
        public double m_dCp = 10;                        //流出量の係数c

        /// <summary>
        /// Written by Calculate and Initialize, then read by DataFusion.
        /// </summary>
        public double m_dOutflow = 0;                           // 流出量
        public double m_dTau = 0;                               //t/T

        /// <summary>
        /// 出力先のセル管理情報
        /// </summary>
        public McCellIDMngData m_csOutCellIDMng = new McCellIDMngData();

        /// <summary>
        /// クローンの生成を行う．
        /// </summary>
        /// <returns>クローン</returns>
        public override McCalInfo Clone()
        {
            GenerateHydrologyDataInfo csNewOne = new GenerateHydrologyDataInfo();
            csNewOne.CopyInfo(this);
            return csNewOne;
        }

        // <summary>
        // dll内で，クローンを生成する際に，ファミリ毎に生成し，それにコピーする．
        // </summary>
        // <returns>成功した場合はtrue，失敗した場合はfalse．</returns>
        public override bool CopyInfo(McCalInfo csOrgInfo)
        {
            // Throws InvalidCastException if the source is any other McCalInfo type.
            GenerateHydrologyDataInfo csOriInfo = (GenerateHydrologyDataInfo)csOrgInfo;
            m_dQbasic = csOriInfo.m_dQbasic;
            m_dQpeak = csOriInfo.m_dQpeak;
            m_dCp = csOriInfo.m_dCp;
            m_dOutflow = csOriInfo.m_dOutflow;
            m_dTau = csOriInfo.m_dTau;
            // Cloned so that the copy and the original do not share one HySTime object.
            m_csTpeak = csOriInfo.m_csTpeak.Clone();

            return true;
        }
    }
}
