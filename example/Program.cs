/*
 * Runs the first model the factory lists, as a host would, and prints the flow the downstream
 * connection holds at each full hour. It builds the model's property sheet, initial info and
 * model, and writes the key=value arguments into the sheet. It then connects one downstream
 * connection, checks the connection and initializes the model. Finally it steps the model for
 * twice the peak time. Exit code 1 means a bad argument or a failed connection check.
 */
using System;
using System.Globalization;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYMCO._SYSTEM_;
using CommonMP.HYMCO.Interface.Data;
using CommonMP.HYMCO.Interface.Model;
using CommonMP.HYMCO.CoreImpl.Data;

/// <summary>
/// ホストの役をする例：ファクトリを読み込み，モデルを作って下流要素に接続し，実行して，
/// 下流要素が受け取った流量を１時間ごとに表示する．引数 key=value でプロパティを設定する
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        McModelFactory csFactory = new HYMCO_MODEL_FACTORY_CREATOR_IMPLE().CreateFactory();
        McModelInfo csModelInfo = null;
        foreach (McModelInfo csInfo in csFactory.GetCalModelInfoList())
        {
            Console.WriteLine("model: " + csInfo.GetModelName() + " (" + csInfo.GetModelKind() + ") " + csInfo.GetVersionInf());
            // Only the first listed model is kept to be run; later entries are only printed.
            csModelInfo = csModelInfo ?? csInfo;
        }

        HySObjectKind csKind = csModelInfo.GetModelKind();
        McCellModelPropertyInfo csProperty =
            (McCellModelPropertyInfo)csFactory.CreateModelProperty(csFactory.GetFactoryID(), csKind);
        McPropertyInfoRoot csInitialInfo = csFactory.CreateModelInitialInfo(csFactory.GetFactoryID(), csKind);
        McCalModel csModel = csFactory.CreateCalModel(csKind);
        csModel.SetID(new HySID("RunoffGeneration1"));
        csModel.SetCalInfo(csFactory.CreateCalInfo(csKind));

        foreach (string csArg in args)
        {
            // Splitting at the first '=' only keeps any further '=' in the value, where TryParse
            // then rejects it; the invariant culture makes '.' the decimal point whatever the
            // machine's locale.
            string[] csPair = csArg.Split('=', 2);
            double dValue;
            // SetInfo returns false for a key the model did not declare, so a mistyped key stops
            // the run with exit code 1 before the model gets its property.
            if (csPair.Length != 2
                || !double.TryParse(csPair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dValue)
                || !csProperty.SetInfo(csPair[0], dValue))
            {
                Console.Error.WriteLine("Not key=value with a property that the model declares and a number: " + csArg);
                return 1;
            }
        }
        // The arguments go onto the sheet before this call because the model takes its values from
        // the sheet here.
        csModel.SetProperty(csProperty);

        // 送信パターンが宣言する変数の数で下流要素への接続を作る
        HySDataCharacteristicInCell csCellData = csProperty.GetSendPatternList()[0].GetCellDataCharacteristic();
        // One cell, with as many variables as the send pattern declares; the connection hands the
        // same array to the sending and receiving sides, so reading it later shows what the model
        // last wrote.
        McCellDataConnection csDownstream = new McCellDataConnection(new HySID("Downstream1"), 1, csCellData.GetVariableNumber());
        csModel.SetCellData(new McReceiveCellDataIF[0], new McSendCellDataIF[] { csDownstream });

        McStructErrorInfo csErrorInf = new McStructErrorInfo();
        bool bChecked = csModel.ConnectionCheck(csErrorInf);
        // Errors and warnings are printed before the result is tested, so a failing check still
        // shows why.
        csErrorInf.GetErrorList().ForEach(csError => Console.WriteLine("error: " + csError));
        csErrorInf.GetWarningList().ForEach(csWarning => Console.WriteLine("warning: " + csWarning));
        if (!bChecked) { return 1; }

        csModel.InitializeModel(csInitialInfo);
        double dStep = csProperty.GetStepTime();
        double dTpeak = 0.0;
        // m_dTpeak is in hours; if the sheet held no value it stays 0, the limit is 0 s and only
        // step 0 runs.
        csProperty.GetInfo("m_dTpeak", ref dTpeak);
        Console.WriteLine("hour\t" + csCellData.GetDataName(0) + " [" + csCellData.GetUnit(0) + "] received by " + csDownstream.GetLowerElementID());
        // Example: 60 s steps and a 10 h peak give a limit of 72000 s, so steps 0 to 1200 run,
        // 1201 in all.
        for (long lStep = 0; lStep * dStep <= 2.0 * dTpeak * 3600.0; lStep++)
        {
            csModel.CalculateStep();
            // True for the one step per hour whose start time is at or just after the full hour:
            // with 60 s steps that is every 60th step, printing hours 0 to 20; with 1800 s steps,
            // every other step.
            if ((lStep * dStep) % 3600.0 < dStep)
            {
                // The label is the start time of the step just computed, in hours.
                Console.WriteLine((lStep * dStep / 3600.0).ToString("0.##", CultureInfo.InvariantCulture) + "\t"
                    + csDownstream.GetReceiveCellD1()[0].m_dData[0].ToString("0.##", CultureInfo.InvariantCulture));
            }
        }
        return 0;
    }
}
