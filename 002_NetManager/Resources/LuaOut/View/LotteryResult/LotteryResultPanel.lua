-- The LotteryResult scene's panel.
LotteryResultPanel = {}
