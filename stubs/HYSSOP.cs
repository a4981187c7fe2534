// A stand-in for the host framework's HYSSOP data types, written from what src/ calls; not the host itself.
using System;
using System.Collections.Generic;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
    /// <summary>
    /// 文字列．同じ文字列の同じ型どうしは値で一致する
    /// </summary>
    public class HySString
    {
        readonly string m_csText;

        public HySString(string csText) { m_csText = csText; }

        public override string ToString() { return m_csText; }

        public override bool Equals(object csOther)
        {
            return csOther != null && csOther.GetType() == GetType() && ((HySString)csOther).m_csText == m_csText;
        }

        public override int GetHashCode() { return m_csText == null ? 0 : m_csText.GetHashCode(); }

        public static bool operator ==(HySString csLeft, HySString csRight) { return Equals(csLeft, csRight); }

        public static bool operator !=(HySString csLeft, HySString csRight) { return !Equals(csLeft, csRight); }
    }

    /// <summary>識別子</summary>
    public class HySID : HySString
    {
        public HySID(string csText) : base(csText) { }
    }

    /// <summary>種類識別子</summary>
    public class HySObjectKind : HySString
    {
        public HySObjectKind(string csText) : base(csText) { }
    }

    /// <summary>
    /// 時刻・時間（秒）
    /// </summary>
    public class HySTime
    {
        readonly double m_dSec;

        public HySTime(double dSec) { m_dSec = dSec; }

        public HySTime(long lHour, long lMin, long lSec) { m_dSec = lHour * 3600.0 + lMin * 60.0 + lSec; }

        public double TotalSec() { return m_dSec; }

        public HySTime Clone() { return new HySTime(m_dSec); }
    }

    /// <summary>
    /// セル１個分のデータ（変数の数だけの値）
    /// </summary>
    public class HySCellData
    {
        public double[] m_dData;

        public HySCellData(long lVarNum) { m_dData = new double[lVarNum]; }
    }

    /// <summary>
    /// セル内データの特性（変数ごとの名称と単位．種類はこの代用品では持たない）
    /// </summary>
    public class HySDataCharacteristicInCell
    {
        readonly string[] m_csName;
        readonly string[] m_csUnit;

        public HySDataCharacteristicInCell(long lVarNum)
        {
            m_csName = new string[lVarNum];
            m_csUnit = new string[lVarNum];
        }

        public long GetVariableNumber() { return m_csName.Length; }

        public void SetDataKind(long lIndex, string csName, HySObjectKind csKind, string csUnit)
        {
            m_csName[lIndex] = csName;
            m_csUnit[lIndex] = csUnit;
        }

        public string GetDataName(long lIndex) { return m_csName[lIndex]; }

        public string GetUnit(long lIndex) { return m_csUnit[lIndex]; }
    }
}

namespace CommonMP.HYSSOP.Interface.HSData
{
    using CommonMP.HYSSOP.CoreImpl.HSData;

    /// <summary>データ種類の定義</summary>
    public static class HySDataKindDefine
    {
        public static readonly HySObjectKind QUANTITY_OF_WATER_FLOW = new HySObjectKind("QUANTITY_OF_WATER_FLOW");
    }
}

namespace CommonMP.HYSSOP.CoreImpl
{
    /// <summary>データの連結リスト</summary>
    public class HySDataLinkedList : LinkedList<object>
    {
    }
}

namespace CommonMP.HYSSOP.Interface.HSController
{
    /// <summary>
    /// 出力先のセル管理情報．モデルが持つだけで，この代用品では中身を使わない
    /// </summary>
    [Serializable]
    public class McCellIDMngData
    {
    }
}
