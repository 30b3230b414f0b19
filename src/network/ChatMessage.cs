/*
 * One speech-bubble message: owner Human, text, position, visibility and a frame counter that
 * starts at 0 and grows by one for each Update call.
 */
using UnityEngine;
using game;
using bririlin;
using bririlin.unity.view;
using network;
using network.socket;
using java;
using java.util;
using bririlin.unity;
using bririlin.unity.ui;
using form;
using system;

namespace network
{
	/**
	 * 吹き出しメッセージ 
	 */
	public class ChatMessage
	{
		/* 所属ヒューマン */
		public Human human_;
		/* テキスト */
		public string text_;
		/* 位置 */
		public float x_, y_;
		/* カウンタ */
		public int frame_;
		/* 表示状態 */
		public bool visible_;

		public ChatMessage(Human human, string text, float x, float y)
		{
			human_ = human;
			text_ = text;
			x_ = x;
			y_ = y;
			frame_ = 0;
			visible_ = true;
		}
		
		public void Update()
		{
			// The modulo makes the counter drop back to 0 one step before int.MaxValue, so the +1
			// never overflows.
			frame_ = (frame_ + 1) % int.MaxValue;
		}
	}
}
