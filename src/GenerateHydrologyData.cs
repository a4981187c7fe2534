/*
 * Produces a synthetic flow hydrograph that rises from a base flow to a peak and falls back, as a
 * source model with no inputs. Initialize and Calculate dereference m_csBasinInfo, which stays
 * null until SetProperty assigns it, so SetProperty has to run before them. SetProperty fills the
 * parameters from the property sheet or from built-in values. The connection checks reject any
 * received data and require every send port to carry cells with at least one variable. Each step,
 * Calculate derives the flow from the elapsed time, and DataFusion then copies that one value to
 * every output port.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYMCO.Interface.Model;
using CommonMP.HYMCO.Interface.Data;
using CommonMP.HYMCO.Interface.McDefine;
using CommonMP.HYMCO.CoreImpl.Data;
using CommonMP.HYMCO.CoreImpl.Tool;

namespace CommonMPIntroduction
{
    /// <summary>
    /// 流出量を発生させるモデルの例
    /// </summary>
    public class GenerateHydrologyData : McStateCalModelBase //継承
    {
        /// <summary>
        /// Typed view of the inherited m_csCalInfo, null until SetProperty casts and stores it;
        /// every other method reads and writes this same object, so parameters and the latest
        /// outflow persist between steps.
        /// </summary>
        GenerateHydrologyDataInfo m_csBasinInfo = null;

        /// <summary>
        /// 計算モデルの初期化を行う
        /// </summary>
        /// <param name="csInitialData">初期値を格納するためのデータ格納の入れ物</param>
        /// <param name="lInputDataNum">モデルに入力されるデータ数</param>
        /// <param name="csInputCellData">モデルに入力されるデータのポインタ（空の場合は，null）</param>
        /// <returns>成功すればtrue，失敗すればfalseを返す．</returns>
        protected override bool Initialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "Initialize", "<<Init>>");

            // The outflow is reset to the base flow only when initial data is supplied; otherwise
            // it keeps the value already held in the calculation info (0 for a freshly created
            // one).
            if (csInitialData != null)//初期値が入力された時
            {
                m_csBasinInfo.m_dOutflow = m_csBasinInfo.m_dQbasic;
            }

            return true;
        }


        /// <summary>
        /// オフライン結合計算後，オンライン結合計算に移る前に，初期化を行う．
        /// </summary>
        /// <param name="csInitialData">初期値を格納するためのデータ格納の入れ物</param>
        /// <param name="lInputDataNum">モデルに入力されるデータ数</param>
        /// <param name="csInputCellData">モデルに入力されるデータのポインタ（空の場合は，null）</param>
        /// <returns>成功すればtrue，失敗すればfalseを返す．</returns>
        protected override bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            // Nothing is reset for the online phase, so the parameters and outflow carry over
            // unchanged.
            return true;
        }


        /// <summary>
        /// 受信接続においてデータの授受がルール通りに行われているかチェック
        /// </summary>
        /// <param name="csErrorInf">エラー情報</param>
        /// <param name="lInputDataNum">モデルに入力されるデータ数</param>
        /// <param name="csInputCellData">モデルに入力されるデータのポインタ（空の場合は，null）</param>
        /// <returns>成功すればtrue，失敗すればfalse</returns>
        protected override bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf, long lInputDataNum, McReceiveCellDataIF[] csInputCellData)
        {
            bool bRes = true;

            // The model is a pure source, so any incoming connection is reported as an error and
            // fails the check.
            if (lInputDataNum > 0) //データの受信があるプロパティの時
            {
                csErrorInf.AddCheckErrorData(GetID(), ToolDefine.GENERATE_DATA_KIND,
                                                    "Cannot receive data.");
                bRes = false;
            }

            return bRes;
        }


        /// <summary>
        /// 送信接続においてデータの授受がルール通りに行われているかチェック
        /// </summary>
        /// <param name="csErrorInf">エラー情報</param>
        /// <param name="lOutputDataNum">モデルに入力されるデータ数</param>
        /// <param name="csOutputCellData">モデルから出力されるデータのポインタ</param>
        /// <returns>成功すればtrue，失敗すればfalse</returns>
        protected override bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData)
        {
            bool bRes = true;

            // Having no send port is only a warning: bRes stays true and the loop below does not
            // run.
            if (lOutputDataNum == 0) //データの送信しないプロパティの 
            {
                csErrorInf.AddCheckWarningData(GetID(), ToolDefine.GENERATE_DATA_KIND, "No send port.");
            }

            for (long i = 0; i < lOutputDataNum; i++) //データの送信があるプロパティの時
            {
                long iX = 0, iY = 0, lNaviID = 0, lVarNum = 0;
                // A port is accepted only when GetDimension returns 1 and reports iX equal to 1;
                // anything else falls to the error branch.
                long res = csOutputCellData[i].GetDimension(ref iX, ref iY, ref lNaviID, ref lVarNum);
                if (res == 1 && iX == 1) //ex.) Brunch
                {
                    // At least one variable per cell is needed because DataFusion writes
                    // m_dData[0] of the first cell.
                    if (lVarNum < 1)
                    {
                        csErrorInf.AddCheckErrorData(GetID(), ToolDefine.GENERATE_DATA_KIND,
                                                            "Variable number in the Cells is too short."
                                                            + " (Send To " + csOutputCellData[i].GetLowerElementID() + ")");
                        bRes = false;
                    }
                }
                else   //送信しているデータが１次元では無い 
                {
                    // Each failing port adds its own error, so every bad port is reported in a
                    // single check rather than stopping at the first.
                    csErrorInf.AddCheckErrorData(GetID(), ToolDefine.GENERATE_DATA_KIND,
                                                        "Unexpected send data type."
                                                            + " (Send To " + csOutputCellData[i].GetLowerElementID() + ")");
                    bRes = false;
                }
            }

            return bRes;
        }


        /// <summary>
        /// 流出量の計算を行う．
        /// </summary>
        /// <param name="lInputDataNum">モデルに入力されるデータ数</param>
        /// <param name="csInputCellData">モデルに入力されるデータのポインタ（空の場合は，null）</param>
        /// <returns>成功すればtrueを返す，失敗すれば，0以下の数値</returns>
        protected override long Calculate(long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "Calculate", "<<Start>>");

            // tau is elapsed time over peak time, both in seconds; the peak time must be nonzero
            // for tau to be finite, and tau equals 1 exactly at the peak.
            m_csBasinInfo.m_dTau = m_csTotalPassingTime.TotalSec() / m_csBasinInfo.m_csTpeak.TotalSec();

            // Gamma-shaped hydrograph: at tau = 0 the bracket is 0, giving the base flow (for a
            // positive exponent), and at tau = 1 it is 1, giving the peak flow. Example with the
            // built-in values (200, 2000, 12 h, c = 10) at 6 h: tau = 0.5, 0.5·e^0.5 ≈ 0.824,
            // raised to the 10th power ≈ 0.145, so the outflow is about 200 + 1800·0.145 ≈ 461.
            m_csBasinInfo.m_dOutflow = m_csBasinInfo.m_dQbasic + (m_csBasinInfo.m_dQpeak - m_csBasinInfo.m_dQbasic)
                * Math.Pow(m_csBasinInfo.m_dTau * Math.Exp(1.0 - m_csBasinInfo.m_dTau), m_csBasinInfo.m_dCp);
        
            // Returns 0 whatever the result of the calculation.
            return 0;
        }


        /// <summary>
        /// 計算結果を出力セルへ渡す
        /// </summary>
        /// <param name="lOutputDataNum">モデルから出力されるデータ数(出力ポート：m_csOutCellIDMng.GetCellKindNum())</param>
        /// <param name="csOutputCellData">モデルから出力されるデータのポインタ</param>
        /// <returns>成功すればtrueを返す，失敗すれば，0以下の数値</returns>
        protected override long DataFusion(long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData)
        {
            McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "DataFusion", "<<Start>>");

            HySCellData[] vecData = null;
            for (long ii = 0; ii < m_lOutputDataNum; ii++)
            {
                // Every port receives the same value, written to variable 0 of cell 0 of the
                // buffer that PrepareSendCellD1 returns.
                vecData = csOutputCellData[ii].PrepareSendCellD1();
                vecData[0].m_dData[0] = m_csBasinInfo.m_dOutflow;
                McLog.DebugOut(m_csSimTime, GetID(), "HydrologyFlowBasin", "DataFusion", 
                                " Outflow:" + m_csBasinInfo.m_dOutflow.ToString());
            }
            return 0;
        }


        /// <summary>
        /// モデルプロパティ情報の読みし
        /// </summary>
        /// <param name="csCellMdlPropertyInfo">プロパティ情報</param>
        /// <returns>終了情報</returns>
        public override bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "SetProperty", "<<Init>>");

            // Binds the typed field to the inherited calculation info; for this model kind the
            // factory's CreateCalInfo makes a GenerateHydrologyDataInfo, and any other type would
            // make this cast throw InvalidCastException.
            m_csBasinInfo = (GenerateHydrologyDataInfo)m_csCalInfo;

            // The as-cast yields null for any other property implementation, which routes control
            // to the built-in values below.
            McCellModelPropertyInfo csInInfo = csCellMdlPropertyInfo as McCellModelPropertyInfo;
            if (csInInfo != null)
            {
                //入力されたプロパティをm_csBasinInfoに格納
                csInInfo.GetInfo("m_dQbasic", ref m_csBasinInfo.m_dQbasic);  //基底流量
                csInInfo.GetInfo("m_dQpeak", ref m_csBasinInfo.m_dQpeak);    //ピーク流量
                // These keys must match the ones registered in ToolFactory.CreateModelProperty;
                // the sheet key m_dCpeak is stored in m_dCp.
                csInInfo.GetInfo("m_dCpeak", ref m_csBasinInfo.m_dCp);       //流出量の係数c
                // The default, in hours like the sheet's value, is left in place when the key is missing.
                double dTpeak = 1.0; csInInfo.GetInfo("m_dTpeak", ref dTpeak);
                //1時間に60分×60秒するのが単位変換．
                m_csBasinInfo.m_csTpeak = new HySTime(dTpeak * 60.0 * 60.0);     //流量が最大値になる発生時刻
                // The step time comes from the sheet, where the factory sets 60.0.
                m_csDltTime = new HySTime(csInInfo.GetStepTime());  //ココでは，プロパティから引っ張ってきているが，定数でもOK
            }
            else
            {
                //入力されていない場合は初期値として以下の値を入力
                // These fallbacks match the field initializers of GenerateHydrologyDataInfo, not
                // the factory defaults (base flow 50, peak time 10 hours).
                m_csBasinInfo.m_dQbasic = 200;        //基底流量
                m_csBasinInfo.m_dQpeak = 2000;       //ピーク流量
                m_csBasinInfo.m_csTpeak = new HySTime(12L,0L,0L);  //流量が最大値になる発生時刻
                m_csBasinInfo.m_dCp = 10;        //流出量の係数c
                m_csDltTime = new HySTime(72L);
            }

            return true;
        }

        /// <summary>
        /// モデルプロパティ情報の読みし
        /// </summary>
        /// <param name="csCellMdlPropertyInfo">プロパティ情報</param>
        /// <returns>終了情報</returns>
        public override bool SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            // Nothing is read for the online phase, so the values set by SetProperty stay in
            // force.
            McCellModelPropertyInfo csInInfo = csCellMdlPropertyInfo as McCellModelPropertyInfo;
            if (csInInfo != null)
            {
            }

            return true;
        }
    }
}
