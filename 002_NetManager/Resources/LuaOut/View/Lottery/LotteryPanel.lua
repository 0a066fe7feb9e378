-- The Lottery scene's panel.
LotteryPanel = {}
