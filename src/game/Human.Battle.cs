using System;
using java.lang;
using java.util;
using java.io;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.form;
using main;
using data;
using game;
using form;
using system.friend;
using system.friend.ui;
using system.form;

namespace game {
public partial class Human {
	public const int FLAG_APPEAR_STAGE = 0x01;
	public const int FLAG_CHECK_ONHUMAN = 0x02;
	public const int FLAG_JUMP = 0x04;
	public const int STATE_ESCAPE = 27;
	public const int STATE_WAIT_ATTACK = 12;
	public int _debugCharacterIndex;
	public int attackCnt_;
	public int attackId_;
	public int attackWait_;
	public int attackXi_;
	public int attackYi_;
	public int correctWait_;
	public int dir_;
	public int flag_;
	public int frame_;
	public int hp_;
	public Human lock_;
	public int moveCount_;
	public int notMoveAttackCount_;
	public int stageIndex_;
	public int state_;
	public Human target_;
	public int trace_line_;
	public int type_;
	public float x_;
	public float y_;
	public void AddCommandFlagOff(int p0) { throw new NotImplementedException(); }
	public void AddCommandFlagOn(int p0) { throw new NotImplementedException(); }
	public void AddCommandMove2(int p0, int p1, int p2) { throw new NotImplementedException(); }
	public void AddCommandPrepareHit() { throw new NotImplementedException(); }
	public void AddCommandState(int stateWaitAttack) { throw new NotImplementedException(); }
	public void AddCommandWait(int p0, bool p1) { throw new NotImplementedException(); }
	public void ChangeState(int p0) { throw new NotImplementedException(); }
	public bool CheckHitAttack(Human target, int attackId) { throw new NotImplementedException(); }
	public void ClearScript() { throw new NotImplementedException(); }
	public int[] DecideAttackPoint(Human target, int attackId, bool p2, int excludeXi, int excludeYi) { throw new NotImplementedException(); }
	public bool ExistStageItem(int p0) { throw new NotImplementedException(); }
	public int GetAttackInterval() { throw new NotImplementedException(); }
	public int GetAttackSeb(int movingAttackId) { throw new NotImplementedException(); }
	public int[][] GetHitBalletNoneAttackCells(int p0, int attackId, Human p2) { throw new NotImplementedException(); }
	public int[][] GetHitBalletYamanariAttackCells(int dir, int attackId, Human p2) { throw new NotImplementedException(); }
	public int GetHp() { throw new NotImplementedException(); }
	public int GetJumpDistance() { throw new NotImplementedException(); }
	public float GetMovingDistance(int attackId) { throw new NotImplementedException(); }
	public int GetNextAttackMotion(bool far, int exclude) { throw new NotImplementedException(); }
	public int GetSky() { throw new NotImplementedException(); }
	public int GetStageItemValue(int p0) { throw new NotImplementedException(); }
	public bool IsAttackBallet(int attackId) { throw new NotImplementedException(); }
	public bool IsAttackBalletNone(int attackId) { throw new NotImplementedException(); }
	public bool IsAttackBalletStraight(int attackId) { throw new NotImplementedException(); }
	public bool IsAttackBalletYamanari(int attackId) { throw new NotImplementedException(); }
	public bool IsAttackJump(int attackId) { throw new NotImplementedException(); }
	public bool IsAttackMoving(int attackId) { throw new NotImplementedException(); }
	public bool IsAttackState() { throw new NotImplementedException(); }
	public bool IsDamageState() { throw new NotImplementedException(); }
	public void LockTarget(object p0) { throw new NotImplementedException(); }
	public bool MoveStart(int p0, int p1, int p2, bool p3, int p4, bool p5) { throw new NotImplementedException(); }
	public void PrepareHit(Human p0) { throw new NotImplementedException(); }
	public void RemoveStageItemByItemKouka(int p0) { throw new NotImplementedException(); }
	public void SetHp(int p0) { throw new NotImplementedException(); }
	public void UpdateAttackUniqueId() { throw new NotImplementedException(); }
	public bool Visible() { throw new NotImplementedException(); }
}
}
