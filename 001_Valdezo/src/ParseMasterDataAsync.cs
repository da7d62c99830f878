/*
 * A ValdezoThread subclass with public inputs MasterDataHash and DataPath and a MasterData result
 * that starts null; both overrides have empty bodies.
 */
using System;
using System.Collections.Generic;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Data;
using UnityEngine;

public class ParseMasterDataAsync : ValdezoThread {

	public List<MasterDataHash> MasterDataHash;
	public string DataPath;

	public MasterData MasterData = null;

	protected override void Func() {}

	protected override void OnFinished() {}
}
