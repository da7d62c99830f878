/*
 * Draws the score display: the score label, a popup for each addition, the mirror-ball and
 * score-chance icons, the rank objects, and a gauge mesh drawn by hand. ExecAwakeStart must run
 * first: it finds the children, creates the material and reads the camera. OnAwakeEnd then builds
 * the gauge mesh from the background's corners. After that, each UpdateView call refreshes the
 * label, sets the gauge width to the score's share of the SS target, and moves the rank up; the
 * score and the current rank are read from and written to inGameRecord_. LateUpdate draws the
 * gauge each frame, just after the background.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// スコア表示: 数値、加算スコア、SSの目標に対する割合の光るゲージ、ランク到達の演出
    /// </summary>
    public class Score : UIBase
    {
        /// <summary>ゲージの頂点の列数 (上下2行で130頂点)</summary>
        private const int GaugeColumnNum = 65;
        private const string GaugeShaderName = "Unlit/NGUI Default Transparent Colored";

        /// <summary>ゲージの背景 (幅と描画順の基準)</summary>
        protected UIWidget background_;
        protected Material material_;
        protected Camera uiCamera_;

        private UILabel scoreLabel_;
        private AddScore addScore_;
        private MirrorBallIcon mirrorBallIcon_;
        private ScoreChanceIcon scoreChanceIcon_;
        private ScoreRankObject[] rankObjectArray_;

        private Mesh mesh_;
        /// <summary>
        /// vertices_ and colors_ are copies taken from the mesh in OnAwakeEnd. They are changed in
        /// place and assigned back to the mesh in every LateUpdate.
        /// </summary>
        private Vector3[] vertices_;
        private Color[] colors_;
        /// <summary>
        /// Stays false until OnAwakeEnd runs, so UpdateView, UpdateScoreRank and LateUpdate leave
        /// the gauge alone before the mesh exists.
        /// </summary>
        private bool isMeshCreated_;

        #region 派生クラスで実装

        protected virtual void DerivedAwake(InGameManagerBase inGameManager)
        {
        }

        protected virtual void DerivedOnAwakeEnd()
        {
        }

        protected virtual void DerivedUpdateView(int addScore, bool isBlueText, bool isMirrorBonus)
        {
        }

        protected virtual void DerivedOnDestroy()
        {
        }

        /// <summary>ゲージの初期色</summary>
        protected virtual Color GetInitialColor()
        {
            return InGameUtility.GetScoreGaugeSingleColor(ScoreRank.None);
        }

        /// <summary>ランクごとのゲージ色</summary>
        protected virtual void SetScoreGaugeColor(ScoreRank scoreRank)
        {
            for (int column = 0; column < GaugeColumnNum; column++)
            {
                Color color = InGameUtility.GetScoreGaugeSingleColor(scoreRank);
                if (scoreRank == ScoreRank.SS)
                {
                    // The gradient is spread across the columns by integer division. For example,
                    // with a 5-entry array, column 12 maps to 60/65 = 0, column 13 maps to 65/65 =
                    // 1, and column 64 maps to 320/65 = 4, so the index always stays below the
                    // array's length.
                    color = InGameUtility.ScoreGaugeRankSSEdgeColor[column * InGameUtility.ScoreGaugeRankSSEdgeColor.Length / GaugeColumnNum];
                }
                // Even indices are the vertices on one edge of the strip and odd indices those on
                // the other edge, matching UpdateScoreGaugeVertex. At SS the two edges get
                // different colors.
                colors_[column * 2] = color;
                colors_[column * 2 + 1] = scoreRank == ScoreRank.SS ? InGameUtility.ScoreGaugeRankSSCenterColor : color;
            }
        }

        public virtual void ExecUpdate(float deltaTime)
        {
        }

        /// <summary>ゲージの描画 (背景の描画順の次)</summary>
        protected virtual void LateUpdate()
        {
            // Nothing is drawn until the mesh exists and NGUI has given the background a draw
            // call, because the gauge's render queue is taken from that draw call.
            if (!isMeshCreated_ || background_.drawCall == null)
            {
                return;
            }
            mesh_.vertices = vertices_;
            mesh_.colors = colors_;
            // One above the background's queue, so the gauge is drawn right after the background
            // and stays in front of it.
            material_.renderQueue = background_.drawCall.renderQueue + 1;
            // Graphics.DrawMesh draws for the current frame only, so it runs every frame. The
            // vertices are already in world space, so the identity position and rotation are used,
            // and only uiCamera_ renders the gauge.
            Graphics.DrawMesh(mesh_, Vector3.zero, Quaternion.identity, material_, gameObject.layer, uiCamera_);
        }

        #endregion

        public void ExecAwakeStart(InGameManagerBase inGameManager)
        {
            InitializeBase(inGameManager);
            // background_ has to be found, because the gauge code reads it without a null check;
            // every other child found here is checked for null wherever it is used.
            background_ = InGameUtility.FindChild<UIWidget>("Background", transform);
            scoreLabel_ = InGameUtility.FindChild<UILabel>("ScoreNumber", transform);
            addScore_ = InGameUtility.FindChild<AddScore>("AddScore", transform);
            mirrorBallIcon_ = InGameUtility.FindChild<MirrorBallIcon>("MirrorBallIcon", transform);
            scoreChanceIcon_ = InGameUtility.FindChild<ScoreChanceIcon>("ScoreChanceIcon", transform);
            rankObjectArray_ = new ScoreRankObject[] {
                InGameUtility.FindChild<ScoreRankObject>("RankC", transform),
                InGameUtility.FindChild<ScoreRankObject>("RankB", transform),
                InGameUtility.FindChild<ScoreRankObject>("RankA", transform),
                InGameUtility.FindChild<ScoreRankObject>("RankS", transform),
                InGameUtility.FindChild<ScoreRankObject>("RankSS", transform),
            };
            foreach (ScoreRankObject rankObject in rankObjectArray_)
            {
                if (rankObject != null) rankObject.ExecAwakeStart();
            }
            if (addScore_ != null) addScore_.Initialize();
            if (mirrorBallIcon_ != null) mirrorBallIcon_.Initialize();
            if (scoreChanceIcon_ != null) scoreChanceIcon_.Initialize();
            uiCamera_ = inGameManager.UICamera_;
            material_ = new Material(Shader.Find(GaugeShaderName));
            // Shows the record's current score straight away, before any addition arrives.
            UpdateLabel();
            DerivedAwake(inGameManager);
        }

        public void OnAwakeEnd()
        {
            // Has to come after ExecAwakeStart, because building the mesh reads background_'s
            // corners.
            mesh_ = CreateFrontGaugeMesh(GetInitialColor());
            vertices_ = mesh_.vertices;
            colors_ = mesh_.colors;
            isMeshCreated_ = true;
            DerivedOnAwakeEnd();
        }

        /// <summary>1フレーム分のスコア加算を表示し、ランクの到達を判定する</summary>
        public void UpdateView(int addScore, bool isBlueText, bool isMirrorBonus)
        {
            // A frame that adds nothing leaves the label, the gauge and the rank unchanged, but
            // the icons below are still refreshed.
            if (addScore > 0)
            {
                UpdateLabel();
                if (addScore_ != null)
                {
                    // The mirror bonus takes priority over the blue text. For example, 120 points
                    // with isMirrorBonus set shows "+120" as MirrorBonus whether or not isBlueText
                    // is set.
                    addScore_.Show("+" + addScore, isMirrorBonus ? AddScore.ScoreType.MirrorBonus : isBlueText ? AddScore.ScoreType.ScoreUp : AddScore.ScoreType.Normal);
                }
                if (isMeshCreated_)
                {
                    UpdateScoreGaugeVertex(vertices_, GetScoreGaugeRate());
                }
                UpdateScoreRank(addScore);
            }
            if (mirrorBallIcon_ != null)
            {
                if (inGameManager_.IsMirrorBallBonus_) mirrorBallIcon_.Show(); else mirrorBallIcon_.Hide();
            }
            if (scoreChanceIcon_ != null)
            {
                if (isBlueText) scoreChanceIcon_.Show(); else scoreChanceIcon_.Hide();
            }
            DerivedUpdateView(addScore, isBlueText, isMirrorBonus);
        }

        /// <summary>一度に一つずつ上のランクへ (SSまで)</summary>
        private void UpdateScoreRank(int addScore)
        {
            // The loop goes up one rank per pass, so one large addition can cross several ranks in
            // a single frame. For example, at rank C with targets of 3000 for B, 4500 for A and
            // 6000 for S, a score of 5000 plays B and then A, and stops at S.
            while (inGameRecord_.currentScoreRank_ < ScoreRank.SS)
            {
                ScoreRank nextRank = inGameRecord_.currentScoreRank_ + 1;
                int target = GetScoreTarget(nextRank);
                // A negative target means the next rank has no target, and the climb stops there.
                if (target < 0 || inGameRecord_.score_ < target)
                {
                    return;
                }
                inGameRecord_.currentScoreRank_ = nextRank;
                ScoreRankObject rankObject = rankObjectArray_[(int)nextRank];
                if (rankObject != null) rankObject.PlayAnimation();
                if (isMeshCreated_) SetScoreGaugeColor(nextRank);
            }
        }

        private float GetScoreGaugeRate()
        {
            // When there is no positive SS target the gauge stays empty, which also avoids
            // dividing by zero.
            if (ScoreTargetSS_ <= 0)
            {
                return 0f;
            }
            // For example, a score of 450000 against an SS target of 600000 gives 0.75, and any
            // score above the target is clamped to 1.
            return Mathf.Clamp01((float)inGameRecord_.score_ / ScoreTargetSS_);
        }

        private void UpdateLabel()
        {
            if (scoreLabel_ != null)
            {
                scoreLabel_.text = inGameRecord_.score_.ToString();
            }
        }

        /// <summary>背景の左端から幅0で始まる帯のメッシュ</summary>
        protected Mesh CreateFrontGaugeMesh(Color color)
        {
            Mesh mesh = new Mesh();
            Vector3[] vertices = new Vector3[GaugeColumnNum * 2];
            Color[] colors = new Color[GaugeColumnNum * 2];
            // 64 quads between the 65 columns, each made of two triangles of three indices, gives
            // 384 indices. Each quad uses vertices v to v+3 of two neighbouring columns.
            int[] triangles = new int[(GaugeColumnNum - 1) * 6];
            for (int column = 0; column < GaugeColumnNum; column++)
            {
                colors[column * 2] = color;
                colors[column * 2 + 1] = color;
                // The last column has no column to its right, so it only gets colors and no
                // triangles.
                if (column == GaugeColumnNum - 1) continue;
                int t = column * 6;
                int v = column * 2;
                triangles[t] = v; triangles[t + 1] = v + 1; triangles[t + 2] = v + 2;
                triangles[t + 3] = v + 2; triangles[t + 4] = v + 1; triangles[t + 5] = v + 3;
            }
            // A rate of 0 puts every column at the background's left x, so the strip starts with
            // zero width.
            UpdateScoreGaugeVertex(vertices, 0f);
            mesh.vertices = vertices;
            mesh.colors = colors;
            mesh.triangles = triangles;
            return mesh;
        }

        /// <summary>背景の幅に rate を掛けた長さまで頂点を並べる (ワールド座標)</summary>
        protected void UpdateScoreGaugeVertex(Vector3[] vertices, float rate)
        {
            Vector3[] corners = background_.localCorners;
            Transform trans = background_.transform;
            // For example, a background 400 units wide at a rate of 0.5 gives a width of 200,
            // spread over 64 gaps of 3.125 each.
            float width = (corners[2].x - corners[0].x) * rate;
            for (int column = 0; column < GaugeColumnNum; column++)
            {
                float x = corners[0].x + width * column / (GaugeColumnNum - 1);
                // TransformPoint turns the local corners into world positions, which is what
                // DrawMesh needs with an identity pose.
                vertices[column * 2] = trans.TransformPoint(new Vector3(x, corners[1].y, 0f));
                vertices[column * 2 + 1] = trans.TransformPoint(new Vector3(x, corners[0].y, 0f));
            }
        }

        private void OnDestroy()
        {
            // A mesh made with new Mesh is a Unity object, so it has to be destroyed explicitly to
            // be freed.
            if (mesh_ != null)
            {
                Destroy(mesh_);
                mesh_ = null;
            }
            DerivedOnDestroy();
        }
    }
}
