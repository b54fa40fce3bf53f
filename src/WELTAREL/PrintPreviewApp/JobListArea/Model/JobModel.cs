/*
 * Bundles a job's ID, its IPrintJobUnit and its IJobRenderSummary into one mutable value. The
 * constructor stores the three arguments unchecked, so null units or summaries pass through.
 */
using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.PrintPreviewApp.JobStore;
using WELTAREL.PrintPreviewApp.Model;
using System.Windows;

namespace WELTAREL.PrintPreviewApp.JobListArea.Model
{
    /// <summary>
    /// ジョブ要素。データ構造体
    /// </summary>
    public struct JobModel
    {

        /// <summary>
        /// ジョブID。
        /// </summary>
        public JobID ID;

        /// <summary>
        /// ソフトモジュールからの出力、設定情報。
        /// </summary>
        public IPrintJobUnit JobUnit;

        /// <summary>
        /// デバイスシミュレーションから出力する情報。
        /// </summary>
        public IJobRenderSummary JobSummary;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public JobModel(JobID jobID, IPrintJobUnit jobUnit, IJobRenderSummary jobSummary)
        {
            // Because JobModel is a struct, each copy has its own fields; reassigning one on a
            // copy leaves the others unchanged.
            ID = jobID;
            JobUnit = jobUnit;
            JobSummary = jobSummary;
        }
    }
}
