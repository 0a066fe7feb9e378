-- The CardShopResult panel.
CardShopResultPanel = {}
