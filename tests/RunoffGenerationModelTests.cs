/*
 * Checks the model as the host drives it, always creating it through the factory. The tests cover
 * the factory's single registered kind, the property sheet's defaults and its one send pattern,
 * and a clone of the calculation info that shares nothing with the original. They also cover
 * SetProperty reading the sheet or falling back when values or the whole sheet are missing, each
 * shape the connection check rejects, and a full run's hydrograph at every downstream connection.
 * The Model helper fixes the call order and returns the calculation info, so tests read the
 * model's state through it.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYMCO._SYSTEM_;
using CommonMP.HYMCO.Interface.Data;
using CommonMP.HYMCO.Interface.Model;
using CommonMP.HYMCO.CoreImpl.Data;
using CommonMPIntroduction;
using Xunit;

/// <summary>
/// 各ジョブを，ホストと同じくファクトリから作ったモデルで確かめる
/// </summary>
public class RunoffGenerationModelTests
{
    /// <summary>
    /// Must equal the kind the factory registers; FactoryRegistersTheOneModel asserts that.
    /// </summary>
    static readonly HySObjectKind KIND = new HySObjectKind("CommonMPIntroduction.RunoffGenerationModel");

    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own factory.
    /// </summary>
    readonly McModelFactory m_csFactory = new HYMCO_MODEL_FACTORY_CREATOR_IMPLE().CreateFactory();

    McCellModelPropertyInfo Sheet()
    {
        // Each call gives a new sheet already holding the factory's defaults, so values set in one
        // test never reach another.
        return (McCellModelPropertyInfo)m_csFactory.CreateModelProperty(m_csFactory.GetFactoryID(), KIND);
    }

    /// <summary>ホストと同じ順で，ID，計算情報，プロパティ，接続をモデルに渡す</summary>
    McCalModel Model(McCellModelPropertyIF csProperty, out GenerateHydrologyDataInfo csInfo,
                     McReceiveCellDataIF[] csInput, params McSendCellDataIF[] csOutput)
    {
        McCalModel csModel = m_csFactory.CreateCalModel(KIND);
        // This same object is handed to SetCalInfo, so through the out parameter a test reads the
        // values the model computes into it.
        csInfo = (GenerateHydrologyDataInfo)m_csFactory.CreateCalInfo(KIND);
        csModel.SetID(new HySID("Model1"));
        csModel.SetCalInfo(csInfo);
        csModel.SetProperty(csProperty);
        csModel.SetCellData(csInput, csOutput);
        return csModel;
    }

    /// <summary>
    /// One cell with one variable is the shape that passes the connection check; other counts are
    /// used to trigger its errors.
    /// </summary>
    static McCellDataConnection Cell(long lCellNum = 1, long lVarNum = 1)
    {
        return new McCellDataConnection(new HySID("Lower1"), lCellNum, lVarNum);
    }

    /// <summary>
    /// Reads cell 0, variable 0; the connection returns one array to both sides, so this is what
    /// the model last wrote.
    /// </summary>
    static double Sent(McCellDataConnection csCell) { return csCell.GetReceiveCellD1()[0].m_dData[0]; }

    [Fact]
    public void FactoryRegistersTheOneModel()
    {
        Assert.Equal("CommonMPIntroduction.RunoffGenerationModel.Factory", m_csFactory.GetFactoryID().ToString());
        // Assert.Single fails unless exactly one model is listed; the cast is needed because the
        // list holds objects.
        McModelInfo csInfo = (McModelInfo)Assert.Single(m_csFactory.GetCalModelInfoList());
        Assert.Equal(KIND, csInfo.GetModelKind());
    }

    [Fact]
    public void PropertySheetHasDefaultsAndOneSendPattern()
    {
        McCellModelPropertyInfo csSheet = Sheet();
        Assert.Equal(60.0, csSheet.GetStepTime());
        foreach ((string csKey, double dExpected) in new[] { ("m_dQbasic", 50.0), ("m_dQpeak", 2000.0), ("m_dTpeak", 10.0), ("m_dCpeak", 10.0) })
        {
            // Starting from NaN makes a GetInfo that left the value untouched fail the comparison.
            double dValue = double.NaN;
            Assert.True(csSheet.GetInfo(csKey, ref dValue));
            Assert.Equal(dExpected, dValue);
        }
        Assert.Equal(1, Assert.Single(csSheet.GetSendPatternList()).GetCellDataCharacteristic().GetVariableNumber());

        HySID csOther = new HySID("Other.Factory");
        // A library ID other than the factory's gets null for both the sheet and the initial info.
        Assert.Null(m_csFactory.CreateModelProperty(csOther, KIND));
        Assert.Null(m_csFactory.CreateModelInitialInfo(csOther, KIND));
    }

    [Fact]
    public void ModelAndInfoAreCreatedForTheKindAndInfoClones()
    {
        HySObjectKind csUnknown = new HySObjectKind("Unknown");
        Assert.IsType<GenerateHydrologyData>(m_csFactory.CreateCalModel(KIND));
        Assert.Null(m_csFactory.CreateCalModel(csUnknown));
        Assert.Null(m_csFactory.CreateCalInfo(csUnknown));

        GenerateHydrologyDataInfo csInfo = (GenerateHydrologyDataInfo)m_csFactory.CreateCalInfo(KIND);
        // Distinct values 1 to 6 make any field that Clone drops or mixes up show in the
        // comparison.
        csInfo.m_dQbasic = 1; csInfo.m_dQpeak = 2; csInfo.m_dCp = 3; csInfo.m_dOutflow = 4; csInfo.m_dTau = 5;
        csInfo.m_csTpeak = new HySTime(6.0);
        GenerateHydrologyDataInfo csClone = (GenerateHydrologyDataInfo)csInfo.Clone();
        Assert.Equal(new[] { 1.0, 2, 3, 4, 5, 6 }, new[] { csClone.m_dQbasic, csClone.m_dQpeak, csClone.m_dCp,
                                                          csClone.m_dOutflow, csClone.m_dTau, csClone.m_csTpeak.TotalSec() });
        // The clone must hold its own time object, not share the original's.
        Assert.NotSame(csInfo.m_csTpeak, csClone.m_csTpeak);
    }

    [Fact]
    public void SetPropertyReadsTheSheetOrTakesFallbacks()
    {
        McCellModelPropertyInfo csSheet = Sheet();
        csSheet.SetInfo("m_dQbasic", 100); csSheet.SetInfo("m_dQpeak", 1000);
        csSheet.SetInfo("m_dTpeak", 1); csSheet.SetInfo("m_dCpeak", 2);
        csSheet.SetStepTime(1800);
        GenerateHydrologyDataInfo csInfo;
        McCalModel csModel = Model(csSheet, out csInfo, new McReceiveCellDataIF[0]);
        // The 1 h peak is stored as 3600 s, and the sheet's m_dCpeak ends up in m_dCp.
        Assert.Equal(new[] { 100.0, 1000, 3600, 2 }, new[] { csInfo.m_dQbasic, csInfo.m_dQpeak, csInfo.m_csTpeak.TotalSec(), csInfo.m_dCp });
        csModel.CalculateStep(); csModel.CalculateStep();
        // With 1800 s steps and a 3600 s peak, the expected tau is 0.5.
        Assert.Equal(1800.0 / 3600.0, csInfo.m_dTau);  // 2回目の計算は１ステップ後の時刻

        // キーの無いシートでは，ピーク時刻の既定値１時間が使われる
        Model(new McCellModelPropertyInfo(m_csFactory.GetFactoryID(), KIND), out csInfo, new McReceiveCellDataIF[0]);
        // Unlike Sheet(), a sheet built directly has no declared keys and no values, so the model
        // falls back.
        Assert.Equal(3600.0, csInfo.m_csTpeak.TotalSec());

        // With no sheet at all the fallbacks are 200, 2000, 12 h and 10, which differ from the
        // sheet defaults of 50, 2000, 10 h and 10.
        csModel = Model(null, out csInfo, new McReceiveCellDataIF[0]);
        Assert.Equal(new[] { 200.0, 2000, 12 * 3600, 10 }, new[] { csInfo.m_dQbasic, csInfo.m_dQpeak, csInfo.m_csTpeak.TotalSec(), csInfo.m_dCp });
        csModel.CalculateStep(); csModel.CalculateStep();
        // Compared to 12 decimal places, since the quotient is not exact in binary.
        Assert.Equal(72.0 / (12 * 3600), csInfo.m_dTau, 12);
    }

    [Fact]
    public void ConnectionCheckBranches()
    {
        (McReceiveCellDataIF[] csInput, McCellDataConnection[] csOutput, bool bPass, string csError, string csWarning)[] csCases =
        {
            (new McReceiveCellDataIF[] { Cell() }, new[] { Cell() }, false, "Cannot receive data.", null),
            (new McReceiveCellDataIF[0], new McCellDataConnection[0], true, null, "No send port."),
            (new McReceiveCellDataIF[0], new[] { Cell(lCellNum: 2) }, false, "Unexpected send data type.", null),
            (new McReceiveCellDataIF[0], new[] { Cell(lVarNum: 0) }, false, "Variable number in the Cells is too short.", null),
        };
        // Each row gets a fresh model and error list. Any input connection fails the receive
        // check, and no output passes with only a warning. Two cells, or zero variables, fail the
        // send check.
        foreach (var csCase in csCases)
        {
            McStructErrorInfo csErrorInf = new McStructErrorInfo();
            Assert.Equal(csCase.bPass, Model(Sheet(), out _, csCase.csInput, csCase.csOutput).ConnectionCheck(csErrorInf));
            Assert.Equal(csCase.csError == null ? 0 : 1, csErrorInf.GetErrorList().Count);
            Assert.Equal(csCase.csWarning == null ? 0 : 1, csErrorInf.GetWarningList().Count);
            // Assert.All over an empty list passes, so a null expected text is never searched for.
            Assert.All(csErrorInf.GetErrorList(), csText => Assert.Contains(csCase.csError, csText));
            Assert.All(csErrorInf.GetWarningList(), csText => Assert.Contains(csCase.csWarning, csText));
        }
    }

    [Fact]
    public void RunSendsTheHydrographToEveryDownstreamCell()
    {
        McCellModelPropertyInfo csSheet = Sheet();
        csSheet.SetInfo("m_dQbasic", 200);
        McCellDataConnection csFirst = Cell(), csSecond = Cell();
        GenerateHydrologyDataInfo csInfo;
        McCalModel csModel = Model(csSheet, out csInfo, new McReceiveCellDataIF[0], csFirst, csSecond);
        Assert.True(csModel.ConnectionCheck(new McStructErrorInfo()));
        // Initialization sets the outflow to the base flow set above, 200.
        Assert.True(csModel.InitializeModel(m_csFactory.CreateModelInitialInfo(m_csFactory.GetFactoryID(), KIND)));
        Assert.Equal(200.0, csInfo.m_dOutflow);

        // 計算間隔60秒，ピーク10時間：半分は300ステップ目，ピークは600ステップ目
        csModel.CalculateStep();
        // The first step sends the value for time 0, which is the base flow.
        Assert.Equal(200.0, Sent(csFirst));
        for (int i = 1; i <= 300; i++) { csModel.CalculateStep(); }
        // After 301 steps the value is for 300 × 60 = 18000 s, which is 5 h or half the peak time;
        // a precision of 0 rounds both sides to whole numbers.
        Assert.Equal(461.0, Sent(csFirst), 0);
        for (int i = 301; i <= 600; i++) { csModel.CalculateStep(); }
        // The 601st step computes 36000 s, the 10 h peak, where the flow equals the default peak
        // flow of 2000.
        Assert.Equal(2000.0, Sent(csFirst), 9);
        // DataFusion writes every output connection, so both hold the same value.
        Assert.Equal(Sent(csFirst), Sent(csSecond));
    }
}
